/*
 * Converts between the settings text and a dictionary of item lists, with the caller supplying the
 * item conversion in each direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace dcm_setting
{
    /// <summary>
    /// 設定文字列 "キー:項目|項目|...;キー:..." と キー毎の項目リストの辞書との変換 (WlwwSetting, OverlaySetting).
    /// キーに ':' は, 項目に '|' ';' は使えない
    /// </summary>
    internal static class DicStr
    {
        internal static Dictionary<string, List<T>> parse<T>(string strArg, Func<string, T> funcItemArg)
        {
            Dictionary<string, List<T>> dic = new Dictionary<string, List<T>>();
            foreach (string strEnt in strArg.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = strEnt.IndexOf(':');
                // Everything after the first ':' is the item list, and empty items are dropped. A
                // repeated key overwrites the earlier one, and an entry with no ':' makes
                // Substring throw. Example: "CT:a|b;MR:c" → CT [a, b], MR [c].
                dic[strEnt.Substring(0, i)] = strEnt.Substring(i + 1).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(funcItemArg).ToList();
            }
            return dic;
        }

        internal static string toStr<T>(Dictionary<string, List<T>> dicArg, Func<T, string> funcItemArg)
        {
            // A key with an empty list is written as "key:", which parse reads back as an empty
            // list.
            return string.Join(";", dicArg.Select(kv => kv.Key + ":" + string.Join("|", kv.Value.Select(funcItemArg))));
        }
    }
}
