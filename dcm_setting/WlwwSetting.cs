/*
 * Holds per-modality WL/WW presets, parsed from and written back to one setting string through
 * DicStr. Each item is split at its last '=', so a caption may itself contain '='; ToString
 * rebuilds the same form, and duplicateData re-parses that string to get independent lists.
 */
using System.Collections.Generic;
using img_prinerix;

namespace dcm_setting
{
    /// <summary>
    /// モダリティ毎の WL/WW プリセット (ビューアのメニューの 1..9 番, 見出しが空の番は出ない. モダリティが無ければ "default").
    /// 設定文字列は "モダリティ:見出し=WL,WW|見出し=WL,WW|...;モダリティ:..." (WL,WW は MenuItemWlww の形).
    /// ビューアの既定 (strIniViewWlwwList): "default:Soft tissue=40,400|Lung=-600,1500|Bone=300,1500|Brain=40,80"
    /// </summary>
    public class WlwwSetting
    {
        private Dictionary<string, List<WlwwItem>> m_dic;

        public WlwwSetting(string strArg)
        {
            m_dic = DicStr.parse(strArg, s =>
            {
                // Without any '=' this is -1, and Substring then throws.
                int i = s.LastIndexOf('=');
                return new WlwwItem(s.Substring(0, i), MenuItemWlww.getWlwwFromStr(s.Substring(i + 1)));
            });
        }

        public Dictionary<string, List<WlwwItem>> dic { get { return m_dic; } }

        /// <summary>別の辞書とリストを持つ写し</summary>
        public WlwwSetting duplicateData()
        {
            return new WlwwSetting(ToString());
        }

        public override string ToString()
        {
            return DicStr.toStr(m_dic, item => item.strCaption + "=" + MenuItemWlww.getStrFromWlww(item.wlww));
        }
    }
}
