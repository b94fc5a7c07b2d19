/*
 * Menu item for a .wlww preset, plus the "WL,WW" text form that Combi also uses for its first
 * line. Loading reads the file and parses it, reports any failure through showErr, and returns
 * null in that case.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using dcm_lib;

namespace img_prinerix
{
    /// <summary>
    /// WL/WW のプリセット (*.wlww: テキスト "WL,WW") のメニュー項目
    /// </summary>
    public class MenuItemWlww : MenuItemPreset
    {
        public MenuItemWlww(string strPathArg, EventHandler ehArg) : base(strPathArg, ehArg) { }

        public static ToolStripItem[] getAMenuWlwwFromDir(string strDirArg, EventHandler ehArg, Form frmArg)
        {
            return getAMenuFromDir(strDirArg, ".wlww", s => new MenuItemWlww(s, ehArg));
        }

        public static Wlww getWlww(MenuItemWlww miArg, Form frmArg)
        {
            if (miArg == null) return null;
            Wlww wlww = null;
            string strErr = null;
            try
            {
                wlww = getWlwwFromStr(File.ReadAllText(miArg.strPath));
            }
            catch (Exception ex)
            {
                strErr = miArg.strPath + "\n" + ex.Message;
            }
            return showErr(wlww, strErr, frmArg);
        }

        /// <summary>"WL,WW" (数は InvariantCulture, WW は設定子で 2 以上). 数が 2 つでなければ FormatException</summary>
        public static Wlww getWlwwFromStr(string strArg)
        {
            // For example, "40,400" gives WL 40 and WW 400, while "40" or "40,400,1" throws.
            string[] astr = strArg.Split(',');
            if (astr.Length != 2) throw new FormatException();
            Wlww wlww = new Wlww();
            wlww.dWl = double.Parse(astr[0], CultureInfo.InvariantCulture);
            wlww.dWw = double.Parse(astr[1], CultureInfo.InvariantCulture);
            return wlww;
        }

        public static string getStrFromWlww(Wlww wlwwArg)
        {
            // The round-trip "R" format keeps every digit, and the invariant culture writes '.'
            // for decimals, so a value never contains the ',' used as the separator.
            return wlwwArg.dWl.ToString("R", CultureInfo.InvariantCulture) + "," + wlwwArg.dWw.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
