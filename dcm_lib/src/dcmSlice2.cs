/*
 * Builds one slice of a series from three sources: a frame of a DICOM file, a frame of a raw
 * volume, or a single image. Each constructor first resets the shared fields through ini, then
 * copies identity values and calls setGeo. setGeo stores a patient-space top-left point, the row
 * and column vectors, and their cross product as the normal. Only when setGeo gets a top-left
 * point and six direction values does is3dAble become true; the 3D mapping methods need that.
 * apt2dProjAndIntSec combines those methods to split another slice's outline against this plane.
 * aiGamma builds a linear lookup from 16-bit values to palette indices.
 */
using System;
using System.Collections.Generic;
using coor;
using img_prinerix;

namespace dcm_lib
{
    /// <summary>
    /// シリーズの1スライス(フレーム): DICOM (df) のフレーム、生ボリューム (raw) のフレーム、または画像1枚
    /// </summary>
    public partial class dcmSlice2
    {
        private dcmFile m_df;
        private RawFile m_raw;
        private plane m_plBase;     // m_plImg の元 (df, raw の持つ平面, 画像なら読んだ平面)
        private Plane m_plImg;
        private Plane m_plFilt;
        private Pt3d m_pt3dTopLeft;
        internal long lOrder;       // 並べ替え: 検査, シリーズ, 収集, インスタンス番号

        /// <summary>iNoArg: フレーム番号、1フレームのファイルは -1</summary>
        public dcmSlice2(dcmFile dfArg, int iNoArg)
        {
            m_df = dfArg;
            // ini must run first because it resets sz2dPix to 1x1; the pixel size set below then
            // overrides it.
            ini(dfArg.strFile, iNoArg, dfArg.iImgWidth, dfArg.iImgHeight, dfArg.isMono1, dfArg.wlwwOrg, dfArg.dSliceThick);
            strStUid = dfArg.strStUid;
            strSeUid = dfArg.strSeUid;
            iStId = dfArg.iStudy;
            iSeId = dfArg.iSeries;
            iAcId = dfArg.iAcquisition;
            iInId = dfArg.iInstance;
            lOrder = dfArg.lOrder;
            // 画素寸法 (0028,0030) は 行の間隔\列の間隔
            double[] ad = dfArg.adSzPix;
            // Spacing is row spacing then column spacing, so width takes ad[1]: {0.5, 0.7} gives
            // width 0.7 and height 0.5.
            bool isPix = ad != null && 2 <= ad.Length;
            if (isPix) sz2dPix = new Sz2d(ad[1], ad[0]);
            // Geometry is set only when the pixel size is known; otherwise the slice stays non-3D.
            setGeo(isPix ? dfArg.adPtTopLeft : null, dfArg.adVxVy, 0);
            // When 3D, the location is derived from geometry instead of taken from the file:
            // top-left (0,0,40) with normal (0,0,1) gives 40.
            dSliceLoc = is3dAble ? dDistFromOrigin : dfArg.dSliceLoc;
        }

        /// <summary>生ボリュームの iNoArg 番のフレーム: 左上は 1枚毎に dInterval ずつ法線の向き (isSupInf なら逆) へ</summary>
        public dcmSlice2(RawFile rawArg, int iNoArg)
        {
            m_raw = rawArg;
            // Frame spacing serves as thickness; window level and width start from a default Wlww.
            ini(rawArg.strFile, iNoArg, rawArg.iImgWidth, rawArg.iImgHeight, rawArg.isMono1, new Wlww(), rawArg.dInterval);
            strStUid = rawArg.strStUid;
            strSeUid = rawArg.strSeUid;
            // The instance number is 1-based from the frame index, and lOrder is the bare index,
            // so cmp keeps volume order.
            iInId = iNoArg + 1;
            lOrder = iNoArg;
            // Raw pixel size is read width first, unlike the DICOM spacing above.
            sz2dPix = new Sz2d(rawArg.adSzPix[0], rawArg.adSzPix[1]);
            // Each frame's top-left moves along the normal: frame 3 with interval 2.5 and isSupInf
            // moves -7.5.
            setGeo(rawArg.adPtTopLeft, rawArg.adVxVy, iNoArg * rawArg.dInterval * (rawArg.isSupInf ? -1 : 1));
            dSliceLoc = dDistFromOrigin;
        }

        /// <summary>画像ファイル1枚 (rpArg があればその画素寸法と位置)</summary>
        public dcmSlice2(string strPathArg, plane plArg, RawParam rpArg)
        {
            m_plBase = plArg;
            // Frame -1 makes strFileFrame the bare name; thickness is 0.
            ini(misc.MyPath.strNameFileFromPath(strPathArg), -1, plArg.iWid, plArg.iHei, false, new Wlww(), 0);
            // Without rpArg the UIDs stay null, the pixel size stays 1x1 and the slice is not 3D.
            if (rpArg == null) return;
            strStUid = rpArg.strStUid;
            strSeUid = rpArg.strSeUid;
            isMono1 = rpArg.isMono1;
            sz2dPix = new Sz2d(rpArg.adSzPix[0], rpArg.adSzPix[1]);
            setGeo(rpArg.adTopLeft, rpArg.adVxVy, 0);
            dSliceLoc = dDistFromOrigin;
        }

        private void ini(string strFileArg, int iNoArg, int iWidArg, int iHeiArg, bool isMono1Arg, Wlww wlwwArg, double dThickArg)
        {
            strFile = strFileArg;
            iNo = iNoArg;
            iImgWidth = iWidArg;
            iImgHeight = iHeiArg;
            isMono1 = isMono1Arg;
            wlwwOrg = wlwwArg;
            dSliceThick = dThickArg;
            // The default of 1 keeps sz2dFov and the pixel mapping in pixel units until a real
            // size is set.
            sz2dPix = new Sz2d(1, 1);
        }

        // 左上 adTLArg を法線の向きへ dZArg 動かし、行と列の向きから法線を求める
        private void setGeo(double[] adTLArg, double[] adVxVyArg, double dZArg)
        {
            // On short or missing input, m_pt3dTopLeft stays null, so is3dAble is false.
            if (adTLArg == null || adTLArg.Length < 3 || adVxVyArg == null || adVxVyArg.Length < 6) return;
            double[] v = adVxVyArg;
            ve3dX = new Ve3d(v[0], v[1], v[2]);
            ve3dY = new Ve3d(v[3], v[4], v[5]);
            // Cross product X × Y: X (1,0,0) and Y (0,1,0) give (0,0,1). Its length is 1 only when
            // X and Y are perpendicular unit vectors.
            ve3dZ = new Ve3d(v[1] * v[5] - v[2] * v[4], v[2] * v[3] - v[0] * v[5], v[0] * v[4] - v[1] * v[3]);
            m_pt3dTopLeft = ptMove(new Pt3d(adTLArg[0], adTLArg[1], adTLArg[2]), ve3dZ, dZArg);
        }

        private static Pt3d ptMove(Pt3d ptArg, Ve3d veArg, double dArg)
        {
            return new Pt3d(ptArg.dX + veArg.dX * dArg, ptArg.dY + veArg.dY * dArg, ptArg.dZ + veArg.dZ * dArg);
        }

        /// <summary>
        /// The origin's distance is -(TL &amp; Z), so negating it yields TL &amp; Z, the top-left's
        /// position along the normal.
        /// </summary>
        private double dDistFromOrigin { get { return dDistFromPt3d(new Pt3d(0, 0, 0)) * -1; } }

        /// <summary>並び: 検査, シリーズ, 収集, インスタンス番号, フレーム, ファイル名</summary>
        internal static int cmp(dcmSlice2 slice1Arg, dcmSlice2 slice2Arg)
        {
            // Frame number and then an ordinal file-name comparison break ties, so equal lOrder
            // values still sort in a fixed order.
            int i = slice1Arg.lOrder.CompareTo(slice2Arg.lOrder);
            if (i == 0) i = slice1Arg.iNo.CompareTo(slice2Arg.iNo);
            return (i != 0) ? i : string.CompareOrdinal(slice1Arg.strFile, slice2Arg.strFile);
        }

        #region 識別
        public dcmFile df { get { return m_df; } }
        public RawFile raw { get { return m_raw; } }
        public string strFile { get; private set; }
        public int iNo { get; private set; }
        /// <summary>ファイル名, 複数フレームなら ".フレーム番号" 付き</summary>
        public string strFileFrame { get { return (iNo < 0) ? strFile : strFile + "." + iNo; } }
        public string strStUid { get; private set; }
        public string strSeUid { get; private set; }
        public int iStId { get; private set; }
        public int iSeId { get; private set; }
        public int iAcId { get; private set; }
        public int iInId { get; private set; }
        /// <summary>画像を元から読んだ回数</summary>
        public int iTimes { get; private set; }
        public int iImgWidth { get; private set; }
        public int iImgHeight { get; private set; }
        public int iImgWidthSub1 { get { return iImgWidth - 1; } }
        public int iImgHeightSub1 { get { return iImgHeight - 1; } }
        public bool isMono1 { get; private set; }
        public Wlww wlwwOrg { get; private set; }
        #endregion

        #region 幾何 (患者座標 mm, 画素座標は左上の画素の中心が (0,0))
        /// <summary>画素の幅と高さ (mm), 分からなければ 1</summary>
        public Sz2d sz2dPix { get; private set; }
        /// <summary>
        /// 512 pixels of 0.7 mm give 358.4 mm.
        /// </summary>
        public Sz2d sz2dFov { get { return new Sz2d(sz2dPix.Width * iImgWidth, sz2dPix.Height * iImgHeight); } }
        public double dSliceLoc { get; private set; }
        public double dSliceThick { get; private set; }
        public bool is3dAble { get { return m_pt3dTopLeft != null; } }
        public Ve3d ve3dX { get; private set; }
        public Ve3d ve3dY { get; private set; }
        public Ve3d ve3dZ { get; private set; }
        public Pt3d pt3dTopLeft { get { return m_pt3dTopLeft; } }
        /// <summary>
        /// Pixel coordinates mark pixel centres, so the far corners use width-1 and height-1.
        /// </summary>
        public Pt3d pt3dTopRight { get { return getPt3dOf(new Pt2d(iImgWidthSub1, 0)); } }
        public Pt3d pt3dBottomRight { get { return getPt3dOf(new Pt2d(iImgWidthSub1, iImgHeightSub1)); } }
        public Pt3d pt3dBottomLeft { get { return getPt3dOf(new Pt2d(0, iImgHeightSub1)); } }
        /// <summary>
        /// For width 512 the centre x is 255.5.
        /// </summary>
        public Pt3d pt3dCenter { get { return getPt3dOf(new Pt2d(iImgWidthSub1 / 2.0, iImgHeightSub1 / 2.0)); } }
        /// <summary>向きの印: 上の辺を 16 画素</summary>
        public Pt3d pt3dCornerLT { get { return getPt3dOf(new Pt2d(16, 0)); } }
        /// <summary>向きの印: 左の辺を 16 画素</summary>
        public Pt3d pt3dCornerTL { get { return getPt3dOf(new Pt2d(0, 16)); } }

        public Pt3d getPt3dOf(Pt2d pt2dArg)
        {
            if (!is3dAble || pt2dArg == null) return null;
            // The point is TL plus X times x*width plus Y times y*height: pixel (10,0) at 0.5 mm
            // lies 5 mm along X.
            return ptMove(ptMove(m_pt3dTopLeft, ve3dX, pt2dArg.dX * sz2dPix.Width), ve3dY, pt2dArg.dY * sz2dPix.Height);
        }

        /// <summary>この面へ垂直に落とした画素座標 (3次元でなければ空)</summary>
        public Pt2d proj3dIntoPt2d(Pt3d pt3dArg)
        {
            // Returns an empty Pt2d rather than null; apt2dProjAndIntSec uses the same empty point
            // as its separator.
            if (!is3dAble || pt3dArg == null) return new Pt2d();
            Ve3d ve3d = pt3dArg - m_pt3dTopLeft;
            // The offset from the top-left, combined by & with each direction and divided by the
            // pixel size, gives pixel coordinates.
            return new Pt2d((ve3d & ve3dX) / sz2dPix.Width, (ve3d & ve3dY) / sz2dPix.Height);
        }

        /// <summary>この面から法線の向きの符号付き距離 (3次元でなければ -32768)</summary>
        public double dDistFromPt3d(Pt3d pt3dArg)
        {
            if (!is3dAble || pt3dArg == null) return -32768d;
            // Positive on the side the normal points to.
            return (pt3dArg - m_pt3dTopLeft) & ve3dZ;
        }

        /// <summary>
        /// 他の面の四隅 (左上から時計回り) をこの面へ投影し、手前, この面との交線, 奥, 向きの印 (16画素の2点)
        /// の順に空の点で区切って返す。四隅がなければ null
        /// </summary>
        public Pt2d[] apt2dProjAndIntSec(Pt3d pt3dTLArg, Pt3d pt3dTRArg, Pt3d pt3dBRArg, Pt3d pt3dBLArg,
            Pt3d pt3dCornerTLArg, Pt3d pt3dCornerLTArg)
        {
            Pt3d[] apt3d = { pt3dTLArg, pt3dTRArg, pt3dBRArg, pt3dBLArg };
            if (!is3dAble || Array.IndexOf(apt3d, null) >= 0) return null;
            double[] ad = Array.ConvertAll(apt3d, pt => dDistFromPt3d(pt));
            // 一周を辿り、符号が変わる辺で交点を挟む
            List<Pt3d> lstPt = new List<Pt3d>();
            List<int> lstICross = new List<int>();
            for (int i = 0; i < 4; i++) {
                int j = (i + 1) % 4;
                lstPt.Add(apt3d[i]);
                // A distance of 0 counts as front. A crossing is stored right after corner i, and
                // lstICross keeps its index in lstPt.
                if ((0 <= ad[i]) != (0 <= ad[j])) {
                    lstICross.Add(lstPt.Count);
                    // Linear interpolation with t = d_i/(d_i-d_j): distances 2 and -6 give t 0.25,
                    // a quarter of the way from corner i to corner j.
                    lstPt.Add(ptMove(apt3d[i], apt3d[j] - apt3d[i], ad[i] / (ad[i] - ad[j])));
                }
            }
            List<Pt2d> lstFront = new List<Pt2d>(), lstPlane = new List<Pt2d>(), lstBack = new List<Pt2d>();
            // With no crossing the whole outline lies on one side, chosen by the first corner's
            // sign. It is closed by repeating its first point, and the intersection list stays
            // empty.
            if (lstICross.Count < 2) {
                List<Pt2d> lst = (0 <= ad[0]) ? lstFront : lstBack;
                foreach (Pt3d pt in apt3d) lst.Add(proj3dIntoPt2d(pt));
                lst.Add(lst[0]);
            } else {
                // 交点から次の交点までが片側
                int iC0 = lstICross[0], iC1 = lstICross[1], n = lstPt.Count;
                // The point after the first crossing decides which side the first arc belongs to.
                List<Pt2d> lstA = (0 <= dDistFromPt3d(lstPt[(iC0 + 1) % n]) ? lstFront : lstBack);
                List<Pt2d> lstB = (lstA == lstFront) ? lstBack : lstFront;
                // Both arcs wrap around and include both crossings. For TL,TR in front and BR,BL
                // behind, lstPt is TL,TR,C1,BR,BL,C2. Back gets indices 2-5 and front gets
                // 5,0,1,2.
                for (int i = iC0; i != (iC1 + 1) % n; i = (i + 1) % n) lstA.Add(proj3dIntoPt2d(lstPt[i]));
                for (int i = iC1; i != (iC0 + 1) % n; i = (i + 1) % n) lstB.Add(proj3dIntoPt2d(lstPt[i]));
                lstPlane.Add(proj3dIntoPt2d(lstPt[iC0]));
                lstPlane.Add(proj3dIntoPt2d(lstPt[iC1]));
            }
            List<Pt2d> lstRet = new List<Pt2d>(lstFront);
            // All three separators are always added, so the caller can split the parts even when
            // one is empty.
            lstRet.Add(new Pt2d());
            lstRet.AddRange(lstPlane);
            lstRet.Add(new Pt2d());
            lstRet.AddRange(lstBack);
            lstRet.Add(new Pt2d());
            if (pt3dCornerLTArg != null && pt3dCornerTLArg != null) {
                // The mark from the top edge comes first and the one from the left edge second,
                // the reverse of the parameter order.
                lstRet.Add(proj3dIntoPt2d(pt3dCornerLTArg));
                lstRet.Add(proj3dIntoPt2d(pt3dCornerTLArg));
            }
            return lstRet.ToArray();
        }
        #endregion

        /// <summary>
        /// 直線のガンマ表: 16ビット値0..65535をパレット番号0..iLenPalArg-1に割り当てる
        /// </summary>
        public static int[] aiGamma(int iLenPalArg)
        {
            int[] aiRet = new int[65536];
            // Index = i*len >> 16, so len 256 maps 256 to 1 and 65535 to 255. The long cast keeps
            // 65535*len from overflowing int.
            for (int i = 0; i < aiRet.Length; i++) aiRet[i] = (int)((long)i * iLenPalArg >> 16);
            return aiRet;
        }
    }
}
