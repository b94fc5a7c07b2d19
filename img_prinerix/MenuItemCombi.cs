/*
 * Menu item for a .combi preset file. Its static helpers build the menu tree for a folder and,
 * when an item is chosen, load that display combination; any load error is shown over the form,
 * and null is returned in that case.
 */
using System;
using System.Windows.Forms;

namespace img_prinerix
{
    /// <summary>
    /// 組合せのプリセット (*.combi) のメニュー項目
    /// </summary>
    public class MenuItemCombi : MenuItemPreset
    {
        public MenuItemCombi(string strPathArg, EventHandler ehArg) : base(strPathArg, ehArg) { }

        public static ToolStripItem[] getAMenuCombiFromDir(string strDirArg, EventHandler ehArg, Form frmArg)
        {
            return getAMenuFromDir(strDirArg, ".combi", s => new MenuItemCombi(s, ehArg));
        }

        public static Combi getCombi(MenuItemCombi miArg, Form frmArg)
        {
            if (miArg == null) return null;
            string strErr;
            return showErr(Combi.loadFromFile(miArg.strPath, out strErr), strErr, frmArg);
        }
    }
}
