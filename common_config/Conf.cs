/*
 * Resolves the preset folders that the tools share. Each getter reads a string value from one key
 * in the current user's registry hive. If no value is stored, it falls back to a folder for that
 * kind under the roaming application data. Reading a folder property also builds the default
 * folder on disk, even when a registry value exists, because the default argument is evaluated
 * before the lookup. Setters store the path exactly as given.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace common_config
{
    /// <summary>
    /// ツール共通の設定: 表示プリセット (WL/WW, ガンマ, CLUT, 組合せ) のフォルダ.
    /// 既定はユーザーのアプリケーションデータの dcmtools の下 (無ければ作る). 変えたフォルダは HKCU\Software\dcmtools\common_config に残る
    /// </summary>
    public static class Conf
    {
        /// <summary>
        /// Subkey of HKEY_CURRENT_USER. CreateSubKey opens the key if it is already there and
        /// creates it otherwise, so every getter and setter works with the same key.
        /// </summary>
        private const string STR_KEY = @"Software\dcmtools\common_config";

        public static string strDirWlwwDef { get { return getDirDef("wlww"); } }
        public static string strDirGammaDef { get { return getDirDef("gamma"); } }
        public static string strDirClutDef { get { return getDirDef("clut"); } }
        public static string strDirCombiDef { get { return getDirDef("combi"); } }

        public static string strDirWlww { get { return getDir("strDirWlww", strDirWlwwDef); } set { setDir("strDirWlww", value); } }
        public static string strDirGamma { get { return getDir("strDirGamma", strDirGammaDef); } set { setDir("strDirGamma", value); } }
        public static string strDirClut { get { return getDir("strDirClut", strDirClutDef); } set { setDir("strDirClut", value); } }
        public static string strDirCombi { get { return getDir("strDirCombi", strDirCombiDef); } set { setDir("strDirCombi", value); } }

        /// <summary>
        /// Returns ApplicationData\dcmtools\&lt;name&gt;. CreateDirectory does nothing when the
        /// folder already exists.
        /// </summary>
        private static string getDirDef(string strNameArg)
        {
            string strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dcmtools", strNameArg);
            Directory.CreateDirectory(strDir);
            return strDir;
        }

        /// <summary>
        /// GetValue returns strDefArg when no value by that name is stored under the key.
        /// </summary>
        private static string getDir(string strNameArg, string strDefArg)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(STR_KEY))
                return (string)key.GetValue(strNameArg, strDefArg);
        }

        private static void setDir(string strNameArg, string strValArg)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(STR_KEY))
                key.SetValue(strNameArg, strValArg);
        }
    }
}
