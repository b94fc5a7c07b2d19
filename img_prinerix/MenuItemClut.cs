/*
 * Menu item for a .clut preset file. Its static helpers build the menu tree for a folder and, when
 * an item is chosen, load that palette; any load error is shown over the form, and null is
 * returned in that case.
 */
using System;
using System.Windows.Forms;

namespace img_prinerix
{
    /// <summary>
    /// CLUT のプリセット (*.clut) のメニュー項目
    /// </summary>
    public class MenuItemClut : MenuItemPreset
    {
        public MenuItemClut(string strPathArg, EventHandler ehArg) : base(strPathArg, ehArg) { }

        public static ToolStripItem[] getAMenuClutFromDir(string strDirArg, EventHandler ehArg, Form frmArg)
        {
            return getAMenuFromDir(strDirArg, ".clut", s => new MenuItemClut(s, ehArg));
        }

        public static Clut getClut(MenuItemClut miArg, Form frmArg)
        {
            if (miArg == null) return null;
            string strErr;
            return showErr(Clut.loadFromFile(miArg.strPath, out strErr), strErr, frmArg);
        }
    }
}
