/*
 * Parses one tab-separated log line into its line number, timestamp, source view number, command
 * and parameter text, which callers read back through the read-only properties. Any malformed part
 * makes the constructor return early, before the command is set, so such a line keeps cmd equal to
 * DataView.Cmd.invalid. The timestamp is read by fixed positions (year 0–3, month 5–6, day 8–9,
 * hour 11–12, minute 14–15, second 17–18, milliseconds 20–22), and the separator characters
 * between them are not checked. A static dictionary shared by all instances gives each non-numeric
 * source identifier a number in the order it is first seen.
 */
using System;
using System.Collections.Generic;

namespace dcm_viewer
{
    /// <summary>
    /// Logファイルの１行を表すクラス
    /// </summary>
    public class LogLine
    {
        /// <summary>読取行位置</summary>
        private int m_iLineNo;
        /// <summary>タイムスタンプ</summary>
        private DateTime m_dt;
        /// <summary>出力元DataView番号</summary>
        private int m_iViewNo;
        /// <summary>動作種別</summary>
        private DataView.Cmd m_cmd;
        /// <summary>引数等テキスト</summary>
        private string m_strParams;
        /// <summary>生のLog行テキスト</summary>
        private string m_strLine;
        /// <summary>フォルダパスから出力元識別番号を引くDictionary</summary>
        private static Dictionary<string, int> m_dicNoByDirPath;

        /// <summary>
        /// 一回だけ初期化
        /// </summary>
        static LogLine()
        {
            // Entries are only ever added, so an identifier keeps its number for as long as the
            // process runs, across every file parsed.
            m_dicNoByDirPath = new Dictionary<string, int>();
        }

        /// <summary>
        /// １ログ行テキストを解析
        /// </summary>
        /// <param name="strLineArg">生ログ行テキスト</param>
        /// <param name="iLineNoArg">読取行位置</param>
        public LogLine(string strLineArg, int iLineNoArg)
        {
            // 動作種別を無効状態に初期化
            this.m_cmd = DataView.Cmd.invalid;

            //  ・読取行位置
            this.m_iLineNo = iLineNoArg;
            //  ・生の読取文字列
            this.m_strLine = strLineArg;

            // タブ文字で分割(最後の引数は分割数上限、それ以降は分割しなくなる)
            char[] separators = { '\t' };
            // The limit of 4 keeps tabs inside the parameter text intact: "t\tv\tcmd\tp1\tp2"
            // splits into four parts, the last being "p1\tp2".
            string[] tabSplit = strLineArg.Split(separators, 4);

            // 分割数が３に満たないか必要部分がNULLならば終了
            if (tabSplit.Length < 3 || tabSplit[0] == null || tabSplit[1] == null || tabSplit[2] == null) return;

            // もし長さが23(ミリ秒合わせて)に満たないならば終了
            if (tabSplit[0].Length < 23) return;

            // 日付を取得
            try
            {
                //  ・年部、変換できなければ終了
                int iYear = Convert.ToInt32(tabSplit[0].Substring(0, 4));
                //  ・月部、変換できなければ終了
                int iMonth = Convert.ToInt32(tabSplit[0].Substring(5, 2));
                //  ・日部、変換できなければ終了
                int iDay = Convert.ToInt32(tabSplit[0].Substring(8, 2));
                //  ・時部、変換できなければ終了
                int iHour = Convert.ToInt32(tabSplit[0].Substring(11, 2));
                //  ・分部、変換できなければ終了
                int iMin = Convert.ToInt32(tabSplit[0].Substring(14, 2));
                //  ・秒部、変換できなければ終了
                int iSec = Convert.ToInt32(tabSplit[0].Substring(17, 2));
                //  ・ミリ秒部、変換できなければ終了
                int iMilisec = Convert.ToInt32(tabSplit[0].Substring(20, 3));
                //  ・日時オブジェクト変換生成
                this.m_dt = new DateTime(iYear, iMonth, iDay, iHour, iMin, iSec, iMilisec);
            }
            catch { return; }
            // 出力元識別部が無いと終了
            if (tabSplit[1].Length < 1) return;

            // 最初の１文字が0-9なら変換、それ以外ならディクショナリから検索
            char cFirst = tabSplit[1][0];
            // A leading digit commits to numeric parsing, so "12x" fails conversion and the line
            // stays invalid. Other identifiers get 0, 1, 2… in order of first appearance.
            if ('0' <= cFirst && cFirst <= '9')
            {
                // 変換できなければ終了
                try
                {
                    // 出力元DataView識別番号、変換できなければ終了
                    this.m_iViewNo = Convert.ToInt32(tabSplit[1]);
                }
                catch { return; }
            }
            else if (m_dicNoByDirPath.ContainsKey(tabSplit[1]) == true)
            {
                // An identifier seen before reuses its stored number, so lines from the same
                // source share one view number.
                this.m_iViewNo = m_dicNoByDirPath[tabSplit[1]];
            }
            else
            {
                // 新規出力元識別番号を付与
                this.m_iViewNo = m_dicNoByDirPath.Count;
                // 新規キー追加
                m_dicNoByDirPath.Add(tabSplit[1], m_iViewNo);
            }

            // 動作種別を取得
            this.m_cmd = DataView.getCmdByString(tabSplit[2]);

            // 引数等テキストを取得
            if ((tabSplit.Length < 4) || (tabSplit[3] == null))
            {
                // An empty string instead of null lets callers and the prefixing step below
                // concatenate without null checks.
                this.m_strParams = "";
            }
            else
            {
                // This part may itself contain tabs, because the split stopped at four parts.
                this.m_strParams = tabSplit[3];
            }

            // 旧形式なら引数先頭に出力元フォルダパスを入れる
            if ((this.m_cmd == DataView.Cmd.oldLogAll) || (this.m_cmd == DataView.Cmd.oldShown))
            {
                // For the old-format commands, the source identifier is put back in front, so
                // "dirA" with parameters "x" yields "dirA\tx".
                m_strParams = tabSplit[1] + "\t" + m_strParams;
            }
        }

        /// <summary>読取行位置</summary>
        public int iLineNo { get { return this.m_iLineNo; } }
        /// <summary>生の読取文字列</summary>
        public string strLine { get { return this.m_strLine; } }
        /// <summary>日時情報</summary>
        public DateTime dt { get { return this.m_dt; } }
        /// <summary>出力元DataView識別番号</summary>
        public int iViewNo { get { return this.m_iViewNo; } }
        /// <summary>動作種別</summary>
        public DataView.Cmd cmd { get { return this.m_cmd; } }
        /// <summary>引数等テキスト</summary>
        public string strParams { get { return this.m_strParams; } }
    }
}
