using System;
using System.Globalization;

namespace dcm_setting
{
    /// <summary>
    /// 重ねる情報の 1 行: DICOM の要素 (文字列は "gggg,eeee", 16 進) か, TypeItem の名前の項目
    /// </summary>
    public class OverlayItem
    {
        /// <summary>dicom: 要素の値, column: 列, file: ファイル名, before_database: 番号と位置, zoom: WL/WW と拡大率, fov: FOV と画素数</summary>
        public enum TypeItem { dicom, column, file, before_database, zoom, fov }

        /// <summary>WL/WW と拡大率の項目 (WL/WW が変わった時に書き直す項目)</summary>
        public static readonly OverlayItem wlwwMag = new OverlayItem("zoom");

        private TypeItem m_type;
        private int m_iGrp;
        private int m_iTag;

        public OverlayItem(string strArg)
        {
            string[] astr = strArg.Split(',');
            if (astr.Length == 2)
            {
                m_iGrp = int.Parse(astr[0], NumberStyles.HexNumber);
                m_iTag = int.Parse(astr[1], NumberStyles.HexNumber);
            }
            else m_type = (TypeItem)Enum.Parse(typeof(TypeItem), strArg);
        }

        public TypeItem type { get { return m_type; } }
        public int iGrp { get { return m_iGrp; } }
        public int iTag { get { return m_iTag; } }

        public bool isSameVal(OverlayItem itemArg)
        {
            return m_type == itemArg.m_type && m_iGrp == itemArg.m_iGrp && m_iTag == itemArg.m_iTag;
        }

        public override string ToString()
        {
            return m_type == TypeItem.dicom ? m_iGrp.ToString("x4") + "," + m_iTag.ToString("x4") : m_type.ToString();
        }
    }
}
