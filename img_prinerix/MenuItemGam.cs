/*
 * Menu item for a .gamma preset file. Its static helpers build the menu tree for a folder and,
 * when an item is chosen, load that gamma; any load error is shown over the form, and null is
 * returned in that case.
 */
using System;
using System.Windows.Forms;

namespace img_prinerix
{
    /// <summary>
    /// ガンマのプリセット (*.gamma) のメニュー項目
    /// </summary>
    public class MenuItemGam : MenuItemPreset
    {
        public MenuItemGam(string strPathArg, EventHandler ehArg) : base(strPathArg, ehArg) { }

        public static ToolStripItem[] getAMenuGamFromDir(string strDirArg, EventHandler ehArg, Form frmArg)
        {
            return getAMenuFromDir(strDirArg, ".gamma", s => new MenuItemGam(s, ehArg));
        }

        public static Gamma getGamma(MenuItemGam miArg, Form frmArg)
        {
            if (miArg == null) return null;
            string strErr;
            return showErr(Gamma.loadFromFile(miArg.strPath, out strErr), strErr, frmArg);
        }
    }
}
