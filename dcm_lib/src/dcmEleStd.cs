/*
 * Loads the DICOM data dictionary once, from an embedded tab-separated resource, into a static map
 * and answers lookups by tag. Lookups fold even repeating groups 50xx and 60xx onto 5000 and 6000,
 * then return an entry carrying the caller's own group. A missing group-length tag gets VR UL, and
 * the assured lookup turns any other miss into a UN entry. Static helpers also give the byte-swap
 * unit for each VR and check VR names and explicit-VR header forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace dcm_lib
{
    /// <summary>
    /// DICOMデータ辞書 (PS3.6) の1項目。<br />
    /// 辞書は埋込みリソース dcmEleStd.txt (gggg,eeee TAB VR TAB 名称) を静的コンストラクタで読む。
    /// </summary>
    public class dcmEleStd {
        /// <summary>
        /// Value Representation
        /// </summary>
        public enum VR { AE, AS, AT, CS, DA, DS, DT, FL, FD, IS, LO, LT, OB, OD, OF, OL, OV, OW, PN, SH, SL, SQ, SS, ST, SV, TM, UC, UI, UL, UN, UR, US, UT, UV }

        /// <summary>
        /// The key is the group shifted into the high 16 bits with the element below it, so
        /// (0010,0010) becomes 0x00100010.
        /// </summary>
        private static Dictionary<int, dcmEleStd> m_dicEle;

        /// <summary>
        /// The type refuses to load on a big-endian host. Any load failure is rethrown with a
        /// message, and the runtime reports it as a TypeInitializationException when the class is
        /// first used, after which the class stays unusable.
        /// </summary>
        static dcmEleStd() {
            try {
                if (!BitConverter.IsLittleEndian) {
                    throw new Exception(dcmEleStd_str.staticCtor_Error);
                }
                m_dicEle = new Dictionary<int, dcmEleStd>();
                using (StreamReader sr = new StreamReader(
                    typeof(dcmEleStd).Assembly.GetManifestResourceStream("dcm_lib.dcmEleStd.txt"))) {
                    string str;
                    while ((str = sr.ReadLine()) != null) {
                        // The columns are "gggg,eeee", then the VR, then the name. Only the first
                        // two letters of the VR are parsed.
                        string[] astr = str.Split('\t');
                        // "US/SS" などは先頭のVRを取る
                        dcmEleStd es = new dcmEleStd(Convert.ToInt32(astr[0].Substring(0, 4), 16),
                            Convert.ToInt32(astr[0].Substring(5, 4), 16),
                            (VR)Enum.Parse(typeof(VR), astr[1].Substring(0, 2)), astr[2]);
                        // Add throws on a duplicate tag, which ends the whole load through the
                        // catch.
                        m_dicEle.Add((es.iGrp << 16) | es.iTag, es);
                    }
                }
            } catch (Exception e) {
                throw new Exception(dcmEleStd_str._EX_MSG + "\n" + e.Message, e);
            }
        }

        private dcmEleStd(int iGrpArg, int iTagArg, VR vrArg, string strExpArg) {
            m_iGrp = iGrpArg;
            m_iTag = iTagArg;
            m_vr1st = vrArg;
            m_strExp = strExpArg;
        }

        #region メンバ
        public int iGrp { get { return m_iGrp; } }
        private int m_iGrp;
        public int iTag { get { return m_iTag; } }
        private int m_iTag;
        /// <summary>
        /// 最初のVR (複数VRの項目の場合)
        /// </summary>
        public VR vr1st { get { return m_vr1st; } }
        private VR m_vr1st;
        /// <summary>
        /// 名称
        /// </summary>
        public string strExp { get { return m_strExp; } }
        private string m_strExp;
        /// <summary>
        /// タグ番号 "(gggg,eeee)"
        /// </summary>
        public string strShort { get { return string.Format("({0:X4},{1:X4})", m_iGrp, m_iTag); } }
        /// <summary>
        /// "(gggg,eeee) 名称"。tbl_maker のタグリストはこの1-4文字目と6-9文字目を読み戻す。
        /// </summary>
        public override string ToString() {
            return strShort + " " + m_strExp;
        }
        #endregion

        // 繰返しグループ (50xx カーブ, 60xx オーバーレイ) は 5000, 6000 の項目で引く
        private static int iGrpStd(int iGrpArg) {
            // For example, 0x6002 maps to 0x6000, while 0x6001 is odd and stays unchanged.
            int iHi = iGrpArg & 0xFF00;
            return ((0x5000 == iHi || 0x6000 == iHi) && 0 == (iGrpArg & 1)) ? iHi : iGrpArg;
        }

        /// <summary>
        /// 辞書の項目を求める。グループ長 (gggg,0000) は UL。
        /// </summary>
        /// <returns>辞書になければnull</returns>
        public static dcmEleStd getEleStdByIGrpITag(int iGrpArg, int iTagArg) {
            dcmEleStd es;
            if (m_dicEle.TryGetValue((iGrpStd(iGrpArg) << 16) | iTagArg, out es)) {
                // For example, (6002,3000) finds the 6000 entry. Because the group differs, a new
                // entry with group 6002 and the same VR and name is created on every such call.
                return (es.iGrp == iGrpArg) ? es : new dcmEleStd(iGrpArg, iTagArg, es.vr1st, es.strExp);
            }
            // Any missing element 0000 counts as a group length. Every other miss returns null.
            return (0 == iTagArg) ? new dcmEleStd(iGrpArg, 0, VR.UL, "Group Length") : null;
        }

        /// <summary>
        /// 辞書の項目を求める。辞書にないタグは VR UN の項目を返す。
        /// </summary>
        public static dcmEleStd getEleStdByIGrpITagAssured(int iGrpArg, int iTagArg) {
            dcmEleStd es = getEleStdByIGrpITag(iGrpArg, iTagArg);
            if (es == null) {
                // Odd groups are private in DICOM, so they are named "Private"; even ones are
                // named "Unknown".
                es = new dcmEleStd(iGrpArg, iTagArg, VR.UN, (0 != (iGrpArg & 1)) ? "Private" : "Unknown");
            }
            return es;
        }

        /// <summary>
        /// グループの全項目 (タグ順)
        /// </summary>
        public static dcmEleStd[] getAEleStdByIGrp(int iGrpArg) {
            int iGrp = iGrpStd(iGrpArg);
            // This scans every entry. The results carry the base group, so asking for 6002 returns
            // entries with group 6000.
            return m_dicEle.Values.Where(es => es.iGrp == iGrp).OrderBy(es => es.iTag).ToArray();
        }

        /// <summary>
        /// エンディアン変換の単位バイト数
        /// </summary>
        public static int getBlockSize(VR vrArg) {
            // For example, OW swaps 2 bytes at a time. Text VRs and OB, UN and SQ fall through to
            // 1, so invEndian swaps nothing for them.
            switch (vrArg) {
                case VR.US: case VR.SS: case VR.OW: case VR.AT:
                    return 2;
                case VR.UL: case VR.SL: case VR.FL: case VR.OF: case VR.OL:
                    return 4;
                case VR.FD: case VR.OD: case VR.SV: case VR.UV: case VR.OV:
                    return 8;
            }
            return 1;
        }

        /// <summary>
        /// VR名でない文字列か
        /// </summary>
        public static bool isInvalidVrStr(string strVrArg) {
            // Names must match exactly, including case, so "us" or "XX" counts as invalid.
            return !Enum.IsDefined(typeof(VR), strVrArg);
        }

        /// <summary>
        /// 明示的VRで2バイト長のヘッダを使えない (予約2バイト+4バイト長の) VRか
        /// </summary>
        public static bool isInvalidVrType1(VR vrArg) {
            switch (vrArg) {
                case VR.OB: case VR.OD: case VR.OF: case VR.OL: case VR.OV: case VR.OW: case VR.SQ:
                case VR.SV: case VR.UC: case VR.UN: case VR.UR: case VR.UT: case VR.UV:
                    return true;
            }
            return false;
        }
    }
}
