using System.Collections.Generic;

namespace dcm_setting
{
    /// <summary>
    /// 画像に重ねる情報の設定: キー (モダリティ, "モダリティ-名前" の追加のプリセット, "default") 毎の OverlayItem のリスト.
    /// 設定文字列は "キー:項目|項目|...;キー:..." (項目は OverlayItem の文字列).
    /// ビューアの既定 (strOverlaySetting): "default:0010,0010|0010,0020|0008,0020|0008,0060|0008,103e|before_database|zoom|fov"
    /// </summary>
    public class OverlaySetting
    {
        private Dictionary<string, List<OverlayItem>> m_dic;

        public OverlaySetting(string strArg)
        {
            m_dic = DicStr.parse(strArg, s => new OverlayItem(s));
        }

        public Dictionary<string, List<OverlayItem>> dic { get { return m_dic; } }

        public override string ToString()
        {
            return DicStr.toStr(m_dic, item => item.ToString());
        }
    }
}
