using System;

namespace dcm_setting
{
    /// <summary>
    /// ホイールの動作の設定: 修飾キー なし, Shift, Ctrl, Ctrl+Shift の 4 つの WheelMode.
    /// 設定文字列はその順の WheelMode の数値をコンマで並べたもの. ビューアの既定 (strIniViewWheelList): "0,1,3,4"
    /// </summary>
    public class WheelSetting
    {
        /// <summary>ホイールの動作 (スライス 1, 8, 16 枚送り, 拡大縮小, フュージョンの比率). 後半は別名</summary>
        public enum WheelMode
        {
            slice1, slice8, slice16, zoom, fuUpDown,
            Position = slice1, Scroll = slice8, Locater = slice16, Mag = zoom, Fusion = fuUpDown
        }

        private WheelMode[] m_amod;

        public WheelSetting(string strArg)
        {
            m_amod = Array.ConvertAll(strArg.Split(','), s => (WheelMode)int.Parse(s));
            if (m_amod.Length != 4) throw new FormatException(strArg);
        }

        /// <summary>Ctrl*2 + Shift 番の動作 (FormWheelSetting が書き換える)</summary>
        internal WheelMode[] amod { get { return m_amod; } }

        public WheelMode getModByModifier(bool isShiftArg, bool isCtrlArg)
        {
            return m_amod[(isCtrlArg ? 2 : 0) + (isShiftArg ? 1 : 0)];
        }

        public override string ToString()
        {
            return string.Join(",", Array.ConvertAll(m_amod, m => ((int)m).ToString()));
        }
    }
}
