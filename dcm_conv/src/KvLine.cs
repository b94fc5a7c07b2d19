/*
 * Splits one "key=value" line of the option script into trimmed halves and can write it back.
 */
using System;

namespace dcm_conv
{
    /// <summary>
    /// タグ編集スクリプト(オプションファイル)の一行「左辺=右辺」。左辺は dcmFile.convEle の対象
    /// ("TAG gggg eeee" 等)、右辺はコマンドと引数。
    /// </summary>
    public class KvLine
    {
        public string strKey { get; private set; }
        public string strVal { get; private set; }

        /// <summary>最初の'='で分けて前後の空白を除く。'='がなければ null</summary>
        public static KvLine parse(String strLineArg)
        {
            int iPos = strLineArg.IndexOf('=');
            if (iPos < 0) return null;
            // Only the first '=' splits: "A = B=C" gives key "A" and value "B=C". "=x" gives an
            // empty key, and a null line throws at IndexOf.
            return new KvLine { strKey = strLineArg.Substring(0, iPos).Trim(), strVal = strLineArg.Substring(iPos + 1).Trim() };
        }

        public override string ToString()
        {
            // Surrounding spaces are not restored, so " A = B " comes back as "A=B".
            return strKey + "=" + strVal;
        }
    }
}
