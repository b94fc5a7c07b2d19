/*
 * Checks DICOM slice handling against small files that TestDcm writes into a temporary folder for
 * each test. The tests cover loading a folder into an all-slices column plus one column per
 * series, stepping and mouse navigation, slab maximum, minimum, median and mean filters,
 * sharpening, and caching filtered slices to files while idle. They also cover plane geometry, raw
 * volumes from MetaImage, NIfTI and plain raw files, and a PET SUV factor. xUnit makes a new
 * instance for each test, so the constructor creates the folder and Dispose deletes it along with
 * every file written. loadDir writes one fixed set of files and loads them on a thread it joins
 * before it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using coor;
using dcm_lib;
using Xunit;

namespace tests
{
    /// <summary>dcmSlice2, DirDcm, raw volumes (Mhd, NifAna), dcmFile's PET and tag text.</summary>
    public class SliceTests : IDisposable
    {
        /// <summary>
        /// A GUID without hyphens keeps each instance's folder apart.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "slice_" + Guid.NewGuid().ToString("N"));

        public SliceTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        string path(string strName) { return Path.Combine(m_strDir, strName); }

        // 4 x 4 signed 16-bit axial slice at z, pixel 0.5 mm, 5 mm thick; frame f, row y, column x holds fPix(f, x, y)
        static TestDcm dcm(string strSeUid, int iSe, int iIn, double dZ, int iFrames, Func<int, int, int, int> fPix, string strRs = "1")
        {
            // These are standard DICOM tags: series description, slice thickness 5, study and
            // series UID, series and instance number, image position (0, 0, dZ), axial orientation
            // with rows along x and columns along y, frame count, 0.5 mm pixel spacing and rescale
            // slope.
            TestDcm t = new TestDcm().Str(0x0008, 0x103E, "LO", "desc" + iSe).Str(0x0018, 0x0050, "DS", "5")
                .Str(0x0020, 0x000D, "UI", "1.2.3").Str(0x0020, 0x000E, "UI", strSeUid)
                .Str(0x0020, 0x0011, "IS", iSe.ToString()).Str(0x0020, 0x0013, "IS", iIn.ToString())
                .Str(0x0020, 0x0032, "DS", "0\\0\\" + dZ).Str(0x0020, 0x0037, "DS", "1\\0\\0\\0\\1\\0")
                .Str(0x0028, 0x0008, "IS", iFrames.ToString()).Str(0x0028, 0x0030, "DS", "0.5\\0.5").Str(0x0028, 0x1053, "DS", strRs);
            short[] a = new short[iFrames * 16];
            // i / 16 is the frame, i % 4 the column and i / 4 % 4 the row, so i = 22 is frame 1,
            // column 2, row 1.
            for (int i = 0; i < a.Length; i++) a[i] = (short)fPix(i / 16, i % 4, i / 4 % 4);
            byte[] aby = new byte[a.Length * 2];
            Buffer.BlockCopy(a, 0, aby, 0, aby.Length);
            return t.Image(4, 4, 16, 1, true, aby);
        }

        // Series 1: a.dcm instance 3 (z 10, slope 2), b.dcm instance 1 (z 0), c.dcm instance 2 (z 5), value 10 * instance + x;
        // series 2: m.dcm with 2 frames at z 20, value 100 + frame; and a file that is not DICOM
        DirDcm loadDir(List<string> lstEv)
        {
            // The stored value 15 + x with slope 2 decodes to 30 + 2x, which is 32 at x 1.
            dcm("1.2.3.1", 1, 3, 10, 1, (f, x, y) => 15 + x, "2").Save(path("a.dcm"), TestDcm.EX_LIT);
            // b.dcm is saved with a different TestDcm transfer syntax constant from the rest, so
            // the loader reads both encodings.
            dcm("1.2.3.1", 1, 1, 0, 1, (f, x, y) => 10 + x).Save(path("b.dcm"), TestDcm.IM_LIT);
            dcm("1.2.3.1", 1, 2, 5, 1, (f, x, y) => 20 + x).Save(path("c.dcm"), TestDcm.EX_LIT);
            // Two frames give two slices at the same z, named m.dcm.0 and m.dcm.1.
            dcm("1.2.3.2", 2, 1, 20, 2, (f, x, y) => 100 + f).Save(path("m.dcm"), TestDcm.EX_LIT);
            // The non-DICOM file is still counted in iCountFileTotal (5) but yields no slice.
            File.WriteAllText(path("readme.txt"), "not DICOM");
            DirDcm dd = new DirDcm();
            // close removes this cache folder.
            dd.strCacheDir = path("cache");
            // The handlers log the event order that the first test compares.
            dd.onReadFirst += sl => lstEv.Add("first " + sl.strFileFrame);
            dd.onShiftOne += () => lstEv.Add("shift");
            dd.onReadOne += sl => lstEv.Add("one");
            dd.onReadAll += () => lstEv.Add("all");
            dd.onFatalError += str => lstEv.Add("fatal");
            dd.strDirPath = m_strDir;
            // Loading starts at c.dcm, so the first event names it and the later files are placed
            // around it.
            dd.strFirstDcmFileName = "c.dcm";
            Thread th = new Thread(dd.loadDir);
            th.Start();
            // Joining waits for the loader thread, so every event has fired before the slices are
            // read.
            th.Join();
            return dd;
        }

        static string names(List<dcmSlice2> lst)
        {
            // Rows with no slice in a series column show as -.
            return string.Join(" ", lst.Select(sl => sl == null ? "-" : sl.strFileFrame));
        }

        [Fact]
        public void LoadDirSortsSlicesAndMakesAColumnPerSeries()
        {
            List<string> lstEv = new List<string>();
            DirDcm dd = loadDir(lstEv);
            Assert.True(dd.isAllLoaded && !dd.isLoading);
            Assert.Equal(5, dd.iCountFileTotal);
            // c.dcm first; b.dcm goes before it (shift), a.dcm and m.dcm after it
            Assert.Equal("first c.dcm,one,one,shift,one,one,one,all", string.Join(",", lstEv));
            // b.dcm was inserted before c.dcm, so the current row moved from 0 to 1.
            Assert.Equal(1, dd.iIdxAll);
            // Column 0 holds every slice, and each series column is labelled by series number and
            // description.
            Assert.Equal(new[] { "All", "1 desc1", "2 desc2" }, dd.lstStrColDesc);
            // All slices sort by z: b at 0, c at 5, a at 10, then both m frames at 20.
            Assert.Equal("b.dcm c.dcm a.dcm m.dcm.0 m.dcm.1", names(dd.lstlstSliceAll[0]));
            // Series columns keep the rows of column 0 and hold null where another series' slice
            // sits.
            Assert.Equal("b.dcm c.dcm a.dcm - -", names(dd.lstlstSliceAll[1]));
            Assert.Equal("- - - m.dcm.0 m.dcm.1", names(dd.lstlstSliceAll[2]));
            Assert.Equal(new[] { 5, 3, 2 }, dd.lstICount);
            dcmSlice2 slM1 = dd.lstlstSliceAll[0][4];
            // Frame 1 of m.dcm holds 100 + 1 at every pixel.
            Assert.Equal(101, slM1.plImg.getValAt(2, 3));
            // m.dcm frame 0 is row 3 of column 0.
            Assert.Equal(3, dd.getIIdxAllByStrNameAndINo("m.dcm", 0));
            // The cache folder is created by hand so that close has something to delete.
            Directory.CreateDirectory(dd.strCacheDir);
            dd.close();
            Assert.False(Directory.Exists(path("cache")));
        }

        [Fact]
        public void SearchStepsOverOtherSeriesAndStopsAtTheEnds()
        {
            DirDcm dd = loadDir(new List<string>());
            dd.iIdxCol = 1;
            // The start is the series 1 column at row 2, which is a.dcm, the last slice of that
            // series.
            dd.iIdxAll = 2;
            // down from a.dcm in series 1: nothing more, stays
            Assert.Equal(new[] { 1, 2, 0 }, dd.searchSliceIdxByStep(0, 1));
            // A step of -5 stops at row 0 (b.dcm) instead of running off the start.
            Assert.Equal(new[] { 1, 0, 2 }, dd.searchSliceIdxByStep(0, -5));
            // to series 2: the row nearest in location (z 10 -> 20), then one down
            Assert.Equal(new[] { 2, 4, 2 }, dd.searchSliceIdxByStep(1, 1));
            // mouse: 25 px up at 0.1 slice/px is 2 slices up, 5 px left over
            dd.iIdxCol = 0;
            dd.iIdxAll = 4;
            // From row 4, -25 px at 0.1 slice per px is 2 whole slices up, to row 2, and the
            // remaining -25 + 2 / 0.1 = -5 px is returned.
            Assert.Equal(new[] { 0, 2, 0, -5, 1 }, dd.searchSliceTB(-25, 0.1));
            // a point inside the 5 mm of c.dcm, and one in the gap
            Assert.Equal(1, dd.getIIdxAllByIdxColAndPt3d(1, new Pt3d(1, 1, 6)));
            // z 14 is 4 mm from a.dcm at z 10, beyond 2.5 mm, and no series 1 slice is nearer, so
            // the result is -1.
            Assert.Equal(-1, dd.getIIdxAllByIdxColAndPt3d(1, new Pt3d(1, 1, 14)));
        }

        [Fact]
        public void SlabMipAndMedianGiveTheExpectedPixels()
        {
            DirDcm dd = loadDir(new List<string>());
            // Column 1 is series 1: b, c and a at z 0, 5 and 10.
            List<dcmSlice2> lstCol = dd.lstlstSliceAll[1];
            dcmSlice2 slC = lstCol[1];
            // MIP over 3 slices: a.dcm is 2 * (15 + x) after its slope, back in c.dcm's slope 1
            Assert.Equal(32, dcmSlice2.calcCubeDilate(slC, lstCol, false, 0, 0, 3).getValAt(1, 2));
            // With the flag true the span is in millimetres: 10 mm reaches the slices 5 mm either
            // side, so the minimum at x 0 is b.dcm's 10.
            Assert.Equal(10, dcmSlice2.calcCubeErode(slC, lstCol, true, 0, 0, 10).getValAt(0, 0));
            // 9.9 mm reaches no neighbour 5 mm away
            Assert.Equal(21, dcmSlice2.calcCubeDilate(slC, lstCol, true, 0, 0, 9.9).getValAt(1, 0));
            // At x 1 the slab holds 11, 21 and 32, whose median is c.dcm's 21.
            Assert.Equal(21, dcmSlice2.calcCubeMed(slC, lstCol, false, 1, 1, 3).getValAt(1, 3));
            // A null column leaves only c.dcm, which holds 22 at x 2.
            Assert.Equal(22, dcmSlice2.calcCubeAve(slC, null, true, 1.5, 1.5, 0).getValAt(2, 2));
        }

        [Fact]
        public void MedianRemovesASpikeAndSharpRaisesIt()
        {
            // One spike of 1000 sits at column 1, row 2 in a field of 10.
            dcm("1.9", 1, 1, 0, 1, (f, x, y) => (x == 1 && y == 2) ? 1000 : 10).Save(path("s.dcm"), TestDcm.EX_LIT);
            dcmFile df = new dcmFile();
            df.loadFile(path("s.dcm"));
            dcmSlice2 sl = new dcmSlice2(df, -1);
            // The spike is a single pixel among many 10s, so the median over its neighbourhood is
            // 10.
            Assert.Equal(10, dcmSlice2.calcCubeMed(sl, null, false, 3, 3, 0).getValAt(1, 2));
            Assert.Equal(10, dcmSlice2.calcCubeHSMedian(sl, null, false, 3, 3, 0).getValAt(1, 2));
            // Each of the four side neighbours is 990 lower, so the spike gains 4 * 990 = 3960.
            Assert.Equal(1000 + 3960, dcmSlice2.calcPlaneSharp2(sl, 1).getValAt(1, 2));
            // Column 1, row 1 sits above the spike: 10 plus its one difference 10 - 1000 gives
            // -980.
            Assert.Equal(10 - 990, dcmSlice2.calcPlaneSharp2(sl, 1).getValAt(1, 1));
        }

        [Fact]
        public void IdleCacheFiltersTheColumnIntoFilesAndBack()
        {
            DirDcm dd = loadDir(new List<string>());
            dd.iIdxCol = 1;
            // Filtering is on, and filtered slices are kept on file only, not in memory.
            dd.isFilter = true;
            dd.isCacheImgOnMem = false;
            dd.isCacheImgOnFile = true;
            // The filter is a 3-slice maximum over the column passed in.
            dd.calcAndCacheFilt += (sl, lst) => sl.plFilt = dcmSlice2.calcCubeDilate(sl, lst, false, 0, 0, 3);
            // Ten idle calls are enough here to filter and cache all three series 1 slices and end
            // background loading.
            for (int i = 0; i < 10; i++) dd.proceedIdleCache();
            Assert.False(dd.isBkLoading);
            Assert.Equal(3, dd.lstIShown[1]);
            dcmSlice2 slB = dd.lstlstSliceAll[1][0];
            // b.dcm's filtered plane is on file and not in memory.
            Assert.True(slB.isFiltCachedOnFile && !slB.isFiltCachedOnMem);
            // The false result goes with plFilt being read back from the file, as the next line
            // checks.
            Assert.False(slB.restoreFiltFromFile());
            // b.dcm is at the top of the column, so its 3-slice maximum at x 2 covers b (12) and c
            // (22), giving 22.
            Assert.Equal(22, slB.plFilt.getValAt(2, 0));
        }

        [Fact]
        public void ProjectionOfOwnCornersAndCrossOfAnotherPlane()
        {
            // An axial 4 x 4 slice at z 5 with 0.5 mm pixels.
            dcm("1.9", 1, 1, 5, 1, (f, x, y) => 0).Save(path("ax.dcm"), TestDcm.EX_LIT);
            // sagittal at x = 0.5: along +y by 2 mm, down -z by 1 mm from (0.5, -1, 5.5)
            new TestDcm().Str(0x0020, 0x0032, "DS", "0.5\\-1\\5.5").Str(0x0020, 0x0037, "DS", "0\\1\\0\\0\\0\\-1")
                .Str(0x0028, 0x0030, "DS", "1\\2").Image(4, 4, 8, 1, false, new byte[16]).Save(path("sag.dcm"), TestDcm.EX_LIT);
            dcmFile dfAx = new dcmFile(), dfSag = new dcmFile();
            dfAx.loadFile(path("ax.dcm"));
            dfSag.loadFile(path("sag.dcm"));
            dcmSlice2 slAx = new dcmSlice2(dfAx, -1), slSag = new dcmSlice2(dfSag, -1);
            // The bottom-right corner projects to pixel (3, 3), the last pixel of 4 x 4, so
            // corners mark pixel positions rather than outer edges.
            Pt2d pt = slAx.proj3dIntoPt2d(slAx.pt3dBottomRight);
            Assert.Equal(3, pt.dX, 9);
            Assert.Equal(3, pt.dY, 9);
            // Pixel (2, 1) taken to 3-D and projected back returns (2, 1).
            pt = slSag.proj3dIntoPt2d(slSag.getPt3dOf(new Pt2d(2, 1)));
            Assert.Equal(2, pt.dX, 9);
            Assert.Equal(1, pt.dY, 9);
            Assert.Equal(0.5, slSag.pt3dTopLeft.dX);
            // The sagittal top-right corner is at z 5.5, which is 0.5 mm above the axial plane z
            // 5.
            Assert.Equal(0.5, slAx.dDistFromPt3d(slSag.pt3dTopRight), 9);
            // the sagittal rectangle (z 5.5 .. 2.5, y -1 .. 5) crosses the axial plane z = 5: front above, back below
            Pt2d[] apt = slAx.apt2dProjAndIntSec(slSag.pt3dTopLeft, slSag.pt3dTopRight, slSag.pt3dBottomRight,
                slSag.pt3dBottomLeft, slSag.pt3dCornerTL, slSag.pt3dCornerLT);
            // Empty points print as |, and the rest as rounded pixel coordinates.
            string str = string.Join(" ", apt.Select(p => p.isEmpty ? "|" : Math.Round(p.dX, 6) + "," + Math.Round(p.dY, 6)));
            // At 0.5 mm spacing, x 0.5 mm is axial pixel column 1, and y -1 and 5 mm are pixel
            // rows -2 and 10.
            Assert.Equal("1,-2 1,-2 1,10 1,10 | 1,10 1,-2 | 1,10 1,10 1,-2 1,-2 | 1,62 1,-2", str);
        }

        [Fact]
        public void RawVolumesFromMhdAndNiftiLoadThroughLoadRaw()
        {
            // 3 x 2 x 2 signed 16-bit, value 100 * slice + 10 * y + x
            byte[] abyData = new byte[24];
            // i / 6 is the slice, i / 3 % 2 the row and i % 3 the column, so slice 1, row 1,
            // column 2 holds 112.
            for (int i = 0; i < 12; i++) BitConverter.GetBytes((short)(100 * (i / 6) + 10 * (i / 3 % 2) + i % 3)).CopyTo(abyData, 2 * i);
            File.WriteAllBytes(path("v.raw"), abyData);
            File.WriteAllText(path("v.mhd"), "NDims = 3\nDimSize = 3 2 2\nElementType = MET_SHORT\nElementSpacing = 0.5 0.7 2\n"
                + "Offset = 1 2 3\nTransformMatrix = 1 0 0 0 1 0 0 0 1\nModality = MET_MOD_CT\nElementDataFile = v.raw\n");
            string strErr;
            RawParam rpMhd = Mhd.loadParamFromFile(path("v.mhd"), out strErr);
            Assert.Null(strErr);
            // The data file length, 12 samples of 2 bytes, is supplied by hand.
            rpMhd.lByLenFile = 24;
            dcmSlice2 sl = loadRaw(rpMhd, path("v.raw"));
            Assert.Equal("CT", sl.raw.strModality);
            Assert.Equal(112, sl.plImg.getValAt(2, 1));
            // The row spacing is the second ElementSpacing value.
            Assert.Equal(0.7, sl.sz2dPix.Height);
            // Offset z 3 plus one slice of 2 mm puts slice 1 at z 5.
            Assert.Equal(5.0, sl.pt3dTopLeft.dZ);
            // NIfTI: header, 4 bytes to vox_offset 352, data; sform (RAS) x = -0.5 i + 10, y = -0.7 j + 20, z = 2 k + 30
            byte[] abyHdr = new byte[352];
            Action<int, object> put = (iOff, o) => (o is short ? BitConverter.GetBytes((short)o) : BitConverter.GetBytes((float)o)).CopyTo(abyHdr, iOff);
            // NIfTI-1 header: sizeof_hdr 348; then dim from offset 40 (3 dimensions of 3, 2, 2),
            // datatype 4 (signed 16-bit) at 70 and bitpix 16 at 72.
            BitConverter.GetBytes(348).CopyTo(abyHdr, 0);
            put(40, (short)3); put(42, (short)3); put(44, (short)2); put(46, (short)2); put(70, (short)4); put(72, (short)16);
            // pixdim 0.5, 0.7 and 2 go at 80, vox_offset 352 at 108, and sform_code 1 at 254.
            put(80, 0.5f); put(84, 0.7f); put(88, 2f); put(108, 352f); put(254, (short)1);
            float[] af = { -0.5f, 0, 0, 10, 0, -0.7f, 0, 20, 0, 0, 2, 30 };
            // srow_x, srow_y and srow_z follow from offset 280, four floats each.
            for (int i = 0; i < 12; i++) put(280 + 4 * i, af[i]);
            File.WriteAllBytes(path("n.nii"), abyHdr.Concat(abyData).ToArray());
            // 376 is the file length: 352 header bytes plus 24 data bytes.
            NifAna nif = new NifAna(true, 376);
            // false goes with the successful read here; the .mhd file gives true.
            Assert.False(nif.loadFromFile(path("n.nii")));
            Assert.True(new NifAna(true, 0).loadFromFile(path("v.mhd")));
            RawParam rpNif = new RawParam();
            nif.saveAsRParam(rpNif);
            sl = loadRaw(rpNif, path("n.nii"));
            Assert.Equal(112, sl.plImg.getValAt(2, 1));
            // The sform negates x and y in RAS; with those axes flipped to patient coordinates
            // both run positive, giving directions 1, 0, 0 and 0, 1, 0.
            Assert.Equal(new double[] { 1, 0, 0, 0, 1, 0 }, rpNif.adVxVy);
            // RAS x 10 at i 0 comes out as -10.
            Assert.Equal(-10, sl.pt3dTopLeft.dX, 5);
            // z is 30 + 2 * 1 = 32 for slice 1.
            Assert.Equal(32, sl.pt3dTopLeft.dZ, 5);
            // big endian with 4 bytes over: a frame dropped from memory reads back the same, the partial third frame is refused
            byte[] abyBig = new byte[28];
            // i ^ 1 swaps each byte pair, turning the samples big endian, while bytes 24 to 27
            // stay zero.
            for (int i = 0; i < 24; i++) abyBig[i] = abyData[i ^ 1];
            File.WriteAllBytes(path("b.raw"), abyBig);
            // Width 3 and height 2 make a 12-byte frame, so the 28 bytes hold two whole frames and
            // 4 bytes over.
            RawFile raw = new RawFile(path("b.raw"), new RawParam { isBigEndian = true, iWidth = 3, iHeight = 2 });
            Assert.False(raw.loadFile(path("b.raw")));
            Assert.Equal(112, raw.plImgFrame(1).getValAt(2, 1));
            Assert.False(raw.saveMemImgFrame(1, false, false));
            Assert.Equal(112, raw.plImgFrame(1).getValAt(2, 1));
            // The count rounds the 4 extra bytes up to a third frame, yet plImgFrame(2) gives
            // null.
            Assert.Equal(3, raw.iFrameCount);
            Assert.Null(raw.plImgFrame(2));
        }

        // the second of the two slices
        static dcmSlice2 loadRaw(RawParam rpArg, string strPathArg)
        {
            DirDcm dd = new DirDcm();
            dd.rawParam = rpArg;
            dd.strRawPath = strPathArg;
            dd.loadRaw();
            // The 3 x 2 x 2 volume gives two slices in column 0.
            Assert.Equal(2, dd.lstlstSliceAll[0].Count);
            return dd.lstlstSliceAll[0][1];
        }

        static byte[] ele(int iGrp, int iEle, string strVr, string strVal)
        {
            // DICOM values have even length, so an odd one gets a trailing space.
            byte[] aby = Encoding.ASCII.GetBytes(strVal.Length % 2 == 1 ? strVal + " " : strVal);
            // Explicit VR short form: group, element, two-letter VR, 16-bit length, then the
            // value.
            return BitConverter.GetBytes((ushort)iGrp).Concat(BitConverter.GetBytes((ushort)iEle)).Concat(Encoding.ASCII.GetBytes(strVr))
                .Concat(BitConverter.GetBytes((ushort)aby.Length)).Concat(aby).ToArray();
        }

        [Fact]
        public void PetSuvFactorFollowsDoseWeightAndDecay()
        {
            // The sequence item holds injection time 10:00:00, total dose 370 MBq and half-life
            // 6586.2 s.
            byte[] abyItem = ele(0x0018, 0x1072, "TM", "100000").Concat(ele(0x0018, 0x1074, "DS", "370000000"))
                .Concat(ele(0x0018, 0x1075, "DS", "6586.2")).ToArray();
            // Item tag FFFE,E000 with an explicit length.
            byte[] abySq = new byte[] { 0xfe, 0xff, 0x00, 0xe0 }.Concat(BitConverter.GetBytes(abyItem.Length)).Concat(abyItem).ToArray();
            // Series time is 11:00:00, the patient name contains a slash, and the weight is 70 kg.
            TestDcm t = new TestDcm().Str(0x0008, 0x0031, "TM", "110000").Str(0x0010, 0x0010, "PN", "A/B^C")
                .Str(0x0010, 0x1030, "DS", "70").Image(2, 2, 16, 1, false, new byte[8]);
            t.Save(path("nosuv.dcm"), TestDcm.EX_LIT);
            // This adds the radiopharmaceutical information sequence (0054,0016); nosuv.dcm was
            // saved from the same builder before it.
            t.Raw(0x0054, 0x0016, "SQ", abySq).Save(path("pet.dcm"), TestDcm.EX_LIT);
            dcmFile df = new dcmFile();
            df.loadFile(path("pet.dcm"));
            // The factor is the weight in grams over the dose decayed for one hour: 70000 / (370e6
            // * 2^(-3600 / 6586.2)).
            Assert.Equal(70000 / (370e6 * Math.Pow(2, -3600 / 6586.2)), df.dPx2Suv, 12);
            // The slash in the name is escaped as %2F.
            Assert.Equal("A%2FB^C", df.getStringAsciiPerOfTag(0x0010, 0x0010));
            // Rows (0028,0010) of the 2 x 2 image read back as text.
            Assert.Equal("2", df.getStringFitOfTag(0x0028, 0x0010));
            df = new dcmFile();
            df.loadFile(path("nosuv.dcm"));
            // Without the sequence the factor stays 0.
            Assert.Equal(0, df.dPx2Suv);
        }
    }
}
