/*
 * Pairs a caption with a window level/width so a named preset can be listed and applied; both are
 * set once in the constructor and only read afterwards.
 */
using dcm_lib;

namespace img_prinerix
{
    /// <summary>
    /// 名前の付いた WL/WW (モダリティ毎のプリセットの 1 項目)
    /// </summary>
    public class WlwwItem
    {
        private string m_strCaption;
        private Wlww m_wlww;

        public WlwwItem(string strCaptionArg, Wlww wlwwArg)
        {
            m_strCaption = strCaptionArg;
            m_wlww = wlwwArg;
        }

        public string strCaption { get { return m_strCaption; } }
        public Wlww wlww { get { return m_wlww; } }
    }
}
