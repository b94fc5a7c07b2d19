using System;

namespace dcm_setting
{
    /// <summary>
    /// マウスのドラッグ動作の設定: ボタン (左, 中, 右) 毎に 修飾キー なし, Shift, Ctrl, Ctrl+Shift の 4 つ, 計 12 の DragMode.
    /// 設定文字列はその順 (左なし, 左Shift, 左Ctrl, 左Ctrl+Shift, 中なし, ..., 右Ctrl+Shift) の DragMode の数値をコンマで並べたもの.
    /// ビューアの既定 (strIniViewDragList): "4,2,7,1,1,3,7,1,0,0,0,0"
    /// </summary>
    public class DragSetting
    {
        /// <summary>ドラッグの動作. 後半は同じ動作の別名 (ツールバーの絵を選ぶ側の名前)</summary>
        public enum DragMode
        {
            None, Move, Slice, SliceNonSkip, Wlww, Fusion, WlwwFu, Mag, Loupe, Line, Circle, DelDrawings, PtLnk,
            none = None, Pos = Move, Position = Slice, Scroll = SliceNonSkip, WlWw = Wlww, WlWwFu = WlwwFu,
            Distance = Line, Delete = DelDrawings, ptLnk = PtLnk
        }

        private DragMode[] m_amod;

        public DragSetting(string strArg)
        {
            m_amod = Array.ConvertAll(strArg.Split(','), s => (DragMode)int.Parse(s));
            if (m_amod.Length != 12) throw new FormatException(strArg);
        }

        /// <summary>ボタン iBtn*4 + Ctrl*2 + Shift 番の動作 (FormDragSetting が書き換える)</summary>
        internal DragMode[] amod { get { return m_amod; } }

        /// <summary>修飾キーなしの左ドラッグ (ビューアの左ドラッグの初期値)</summary>
        public DragMode modLtC0S0 { get { return m_amod[0]; } }

        /// <summary>
        /// 押されたボタン (左, 中, 右の順に優先) と修飾キーの動作. 修飾キーなしの左は modeLtArg (メニューで選んだ左ドラッグ), ボタンなしは None
        /// </summary>
        public DragMode getModByMBtnAndModifier(DragMode modeLtArg, bool isBtnLArg, bool isBtnMArg, bool isBtnRArg, bool isShiftArg, bool isCtrlArg)
        {
            int iBtn = isBtnLArg ? 0 : isBtnMArg ? 1 : isBtnRArg ? 2 : -1;
            if (iBtn < 0) return DragMode.None;
            if (iBtn == 0 && !isShiftArg && !isCtrlArg) return modeLtArg;
            return m_amod[iBtn * 4 + (isCtrlArg ? 2 : 0) + (isShiftArg ? 1 : 0)];
        }

        public override string ToString()
        {
            return string.Join(",", Array.ConvertAll(m_amod, m => ((int)m).ToString()));
        }
    }
}
