/*
 * Base for preset menu items that remember their file path and show the file name without its
 * extension. getAMenuFromDir builds the whole menu tree for a folder, with the subclass supplying
 * how each file item is made. showErr lets the load helpers pop up an error message while still
 * passing the load result through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace img_prinerix
{
    /// <summary>
    /// プリセットファイル 1 つのメニュー項目 (表示はファイル名から拡張子を除いたもの)
    /// </summary>
    public class MenuItemPreset : ToolStripMenuItem
    {
        private string m_strPath;

        public MenuItemPreset(string strPathArg, EventHandler ehArg)
            : base(Path.GetFileNameWithoutExtension(strPathArg), null, ehArg)
        {
            m_strPath = strPathArg;
        }

        public string strPath { get { return m_strPath; } }

        /// <summary>
        /// フォルダ strDirArg の下位フォルダを子メニューに (再帰), 拡張子 strExtArg のファイルを項目にする. 名前順
        /// </summary>
        protected static ToolStripItem[] getAMenuFromDir(string strDirArg, string strExtArg, Func<string, ToolStripItem> funcNewArg)
        {
            List<ToolStripItem> lsItem = new List<ToolStripItem>();
            string[] astrDir = Directory.GetDirectories(strDirArg);
            // Subfolders come first and files after them, each sorted by ordinal case-insensitive
            // name; a subfolder with no matching files still gets an empty submenu.
            Array.Sort(astrDir, StringComparer.OrdinalIgnoreCase);
            foreach (string strDir in astrDir)
            {
                ToolStripMenuItem mi = new ToolStripMenuItem(Path.GetFileName(strDir));
                mi.DropDownItems.AddRange(getAMenuFromDir(strDir, strExtArg, funcNewArg));
                lsItem.Add(mi);
            }
            string[] astrFile = Directory.GetFiles(strDirArg, "*" + strExtArg);
            Array.Sort(astrFile, StringComparer.OrdinalIgnoreCase);
            foreach (string strFile in astrFile)
                lsItem.Add(funcNewArg(strFile));
            return lsItem.ToArray();
        }

        /// <summary>読めなかった理由 (strErrArg) があれば frmArg の上に表示して, 読めたもの (または null) を返す</summary>
        protected static T showErr<T>(T tArg, string strErrArg, Form frmArg)
        {
            if (strErrArg != null) MessageBox.Show(frmArg, strErrArg);
            return tArg;
        }
    }
}
