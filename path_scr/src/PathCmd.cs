/*
 * Compiles a path script into a list of PathCmd instances and evaluates that list into an output
 * path or string. analizePathCmd checks that braces pair without nesting and turns spaces inside
 * braces into tabs. It then wraps text outside braces in TAIL commands and marks each brace with
 * BEGIN or END, and has readString split each piece on tabs and parse every argument as both
 * decimal and hexadecimal. calcPath walks the compiled list in order with one running string:
 * value commands such as ODIR, FILE, TAG or PTNAME replace it, TAIL appends to it, and edit
 * commands such as TRIM, SUBSTRING or INITIAL rewrite it. In path mode, characters that file names
 * cannot hold are finally turned into '_'.
 */
using System;
using System.Collections.Generic;
using dcm_lib;
using misc;
using System.IO;

namespace path_scr
{
  /// <summary>
  /// 経路操作コマンドの処理
  /// </summary>
  public class PathCmd
  {
    #region properties
    /// <summary>
    /// Exposes the localized usage text from the resource class and needs no instance.
    /// </summary>
    static public string strManual { get { return PathCmd_str.strManual; } }
    #region エラー情報
    /// <summary>
    /// Set by readString when splitting fails and by strArg when an index is out of range; a later
    /// successful call does not clear it.
    /// </summary>
    private string m_strError;
    /// <summary>
    /// エラー情報を返す
    /// </summary>
    public string strError { get { return m_strError; } }
    #endregion
    #region 元の文字列
    /// <summary>
    /// Keeps the raw piece given to readString so that error messages from analizePathCmd and
    /// strArg can show where the problem is.
    /// </summary>
    private string m_strOrg;
    /// <summary>
    /// コンパイル前の文字列を返す
    /// </summary>
    public string strOrg { get { return m_strOrg; } }
    #endregion
    #region 引数
    /// <summary>
    /// Tab-separated tokens with empty entries dropped; index 0 is the command name and 1 onward
    /// are its arguments. It is null until readString has run.
    /// </summary>
    private string[] m_astrArg;
    /// <summary>
    /// Decimal value of each token, valid only where the matching m_is10Num flag is true;
    /// readString sizes all four numeric arrays to the length of m_astrArg.
    /// </summary>
    private int[] m_i10Arg;
    /// <summary>
    /// Hexadecimal value of each token, used by TAG for group and element numbers; valid only where
    /// m_is16Num is true.
    /// </summary>
    private int[] m_i16Arg;
    private bool[] m_is10Num;
    /// <summary>
    /// A token such as "10" parses both ways, as 10 decimal and 16 hexadecimal, so both flags can
    /// be true for the same index.
    /// </summary>
    private bool[] m_is16Num;
    #endregion
    #endregion
    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public PathCmd() { }
    #endregion
    #region 経路生成コマンドをコンパイルする
    /// <summary>
    /// Compiles strCmdArg into lstCmdArg and returns null on success or a localized error message.
    /// On success the list is appended to, not cleared first; on a failed command it is cleared. A
    /// null list still validates the whole script. For example, "a{ODIR x}b" becomes the pieces
    /// "TAIL\ta", "BEGIN", "ODIR\tx", "END" and "TAIL\tb".
    /// </summary>
    static public string analizePathCmd(
      List<PathCmd> lstCmdArg
    , string strCmdArg
    )
    {
      // A null script is treated as a caller error and thrown, rather than reported as a message
      // string.
      if (strCmdArg == null) {
        throw new System.ArgumentNullException("strCmdArg");
      }

      // '{' '}' を '|' で分離した前後の文字列化する
      char[] achrScr = strCmdArg.ToCharArray();
      // True between a '{' and its '}'. A second '{' before the '}' is reported as nesting, and a
      // '}' with no open brace as uncoupled, each with a 1-based character position.
      bool isParenthesesState = false;
      for (int i = 0; i < achrScr.Length; ++i) {
        switch (achrScr[i]) {
        case '{':
          if (isParenthesesState) {
            return string.Format(PathCmd_str.analizePathCmd_nesting, (i + 1));
          }
          isParenthesesState = true;
          break;
        case '}':
          if (!isParenthesesState) {
            return string.Format(PathCmd_str.analizePathCmd_uncoupled, (i + 1));
          }
          isParenthesesState = false;
          break;
        // Spaces outside braces are left alone, so literal text such as "a b" stays one TAIL
        // argument; inside braces they become the tab separators that readString splits on.
        case ' ':
          if (isParenthesesState) { // 数え唄では半角スペースにTABをあてる
            achrScr[i] = '\t';
          }
          break;
        }
      }
      // An unmatched '{' at the end of the script is reported here, before any splitting.
      if (isParenthesesState) {
        return PathCmd_str.analizePathCmd_unclosed;
      }

      // 分割
      string strScr = "TAIL\t" + new string(achrScr);
      strScr = strScr.Replace("{", "|BEGIN|");
      strScr = strScr.Replace("}", "|END|TAIL\t");
      char[] achrTokenArg = { '|' };
      string[] astrCmd = strScr.Split(achrTokenArg);
      if (astrCmd == null) {
        return PathCmd_str.analizePathCmd_splitFailed;
      }

      // Each piece becomes its own PathCmd in script order, and calcPath depends on that order for
      // BEGIN and END to bracket the right commands.
      foreach (string strCmd in astrCmd) {
        PathCmd cmdPath = new PathCmd();
        // readString returns true on failure. The list is then cleared so the caller does not keep
        // a partly compiled script, and the message names the failing piece and its error.
        if (cmdPath.readString(strCmd)) {
          if (lstCmdArg != null) {
            lstCmdArg.Clear();
          }
          return PathCmd_str.analizePathCmd_cmdCompileFailed
            + "\n"
            + String.Format(PathCmd_str._LOCATION, cmdPath.strOrg)
            + "\n"
            + cmdPath.strError;
        }
        if (lstCmdArg != null) {
          lstCmdArg.Add(cmdPath);
        }
      }

      // Null means success; callers detect errors by testing for a non-null string.
      return null;
    }
    #endregion
    #region 経路の生成
    /// <summary>
    /// Convenience overload: it splits the file name and evaluates with line breaks treated as
    /// invalid and path clean-up turned on.
    /// </summary>
    static public string calcPath(
      List<PathCmd> lstCmdArg // コマンド
    , string strOdirArg // 出力先ディレクトリ
    , string strRdirArg // 入力先ディレクトリ
    , string strFileArg // 入力ファイル
    , dcmFile dcmFileArg // 入力ファイルがDICOM画像ならファイル情報
    )
    {
      return calcPath(lstCmdArg, strOdirArg, strRdirArg, strFileArg, dcmFileArg, false, true);
    }
    /// <summary>
    /// Splits strFileArg with MyPath.splitPathToStemExt so that FILE, FILENAME and FILEEXT can use
    /// the stem and extension separately, then calls the full overload.
    /// </summary>
    static public string calcPath(
      List<PathCmd> lstCmdArg // コマンド
    , string strOdirArg // 出力先ディレクトリ
    , string strRdirArg // 入力先ディレクトリ
    , string strFileArg // 入力ファイル
    , dcmFile dcmFileArg // 入力ファイルがDICOM画像ならファイル情報
    , bool isCrLfOk // 改行を禁則文字から除外する
    , bool isPathArg // パスの経路生成ならTRUE(禁則文字の調整に使用)
    )
    {
      string strStem;
      string strExt;
      MyPath.splitPathToStemExt(strFileArg, out strStem, out strExt);
      return calcPath(lstCmdArg, strOdirArg, strRdirArg
        , strStem, strExt, dcmFileArg, isCrLfOk, isPathArg);
    }
    /// <summary>
    /// Overload for callers that already hold the stem and extension; it uses the same defaults as
    /// the first overload.
    /// </summary>
    static public string calcPath(
      List<PathCmd> lstCmdArg // コマンド
    , string strOdirArg // 出力先ディレクトリ
    , string strRdirArg // 入力先ディレクトリ
    , string strFileNameArg // 入力ファイル
    , string strFileExtArg // 入力ファイルの拡張子
    , dcmFile dcmFileArg // 入力ファイルがDICOM画像ならファイル情報
    )
    {
      return calcPath(lstCmdArg, strOdirArg, strRdirArg
        , strFileNameArg, strFileExtArg, dcmFileArg, false, true);
    }
    /// <summary>
    /// Evaluates the commands in list order against one running string strRtn and returns it. Value
    /// commands overwrite strRtn, so inside a braced group only the last value and the edits after
    /// it survive. Take "x{FILENAME}" with stem "img": TAIL gives "x", BEGIN saves "x" and clears,
    /// FILENAME sets "img", END joins them into "ximg", and the final empty TAIL adds nothing.
    /// </summary>
    static public string calcPath(
      List<PathCmd> lstCmdArg // コマンド
    , string strOdirArg // 出力先ディレクトリ
    , string strRdirArg // 入力先ディレクトリ
    , string strFileNameArg // 入力ファイル
    , string strFileExtArg // 入力ファイルの拡張子
    , dcmFile dcmFileArg // 入力ファイルがDICOM画像ならファイル情報
    , bool isCrLfOk // 改行を禁則文字から除外する
    , bool isPathArg // パスの経路生成ならTRUE(禁則文字の調整に使用)
    )
    {
      string strRtn = "";
      // Holds the text built before the current braced group. Braces never nest after
      // analizePathCmd, so one saved value is enough.
      string strBefore = ""; // BEGIN END を考慮

      foreach (PathCmd cmdPath in lstCmdArg) {
        // Command names match case-insensitively through upper-casing. A name that matches no case
        // leaves strRtn unchanged.
        string strCmd = cmdPath.strArg(0).ToUpper();
        string strArg1;
        string strArg2;

        string strTmp;
        string strTmp2;
        string strTmp3;
        string strTmp4;
        string strTmp5;

        switch (strCmd) {
        case "TAIL": // 括弧の外の文字列を連結
          strTmp = cmdPath.strArg(1);
          if (strTmp == null) { strTmp = ""; }
          strRtn += strTmp;
          break;
        case "BEGIN": // 数え唄コマンド {
          strBefore = strRtn;
          strRtn = "";
          break;
        case "END": // 数え唄コマンド }
          // Only the group's final value is appended, so the text before the brace survives even
          // though value commands inside the group overwrote strRtn.
          strRtn = strBefore + strRtn;
          break;
        case "ODIR": // 出力先ディレクトリ
          // ODIR, RDIR and the file commands replace everything built so far in the group instead
          // of appending to it.
          strRtn = strOdirArg;
          break;
        case "RDIR": // 入力先ディレクトリ
          strRtn = strRdirArg;
          break;
        case "FILE":
          strRtn = strFileNameArg + strFileExtArg;
          break;
        case "FILENAME":
          strRtn = strFileNameArg;
          break;
        case "FILEEXT":
          strRtn = strFileExtArg;
          break;
        // TAG needs group and element given as hexadecimal tokens greater than zero, as in "TAG
        // 0010 0020 none". Without them, or without a DICOM file, the optional third argument is
        // used as a literal; with no third argument the command is skipped.
        case "TAG":
          if (dcmFileArg != null && 0 < cmdPath.i16Arg(1)
           && 0 < cmdPath.i16Arg(2)) {
            strTmp = getStrPathElementOfTag(dcmFileArg, cmdPath.i16Arg(1)
                                              , cmdPath.i16Arg(2), isPathArg);
            if (strTmp.EndsWith("%00")==true){strTmp = strTmp.Substring(0,strTmp.Length-3); } //データ無しの場合に最後に"%00"(終端)を持ってくる物があるので処理する
            if (strTmp != null) { strRtn = strTmp; }
            else { continue; } // NULL は 0と同じ
          }
          else {
            if (cmdPath.strArg(3) == null) { continue; }
            strRtn = cmdPath.strArg(3);
          }
          break;
        // The patient and study commands share one shape. Each reads its tag when a DICOM file is
        // given, strips a trailing "%00" and trims. It falls back to a fixed placeholder when the
        // value is empty or there is no file. The emptiness test uses the untrimmed value, so a
        // value of spaces only yields "" rather than the placeholder.
        case "PTNAME":
          strTmp2 = "";
          if (dcmFileArg != null) {
            strTmp2 = getStrPathElementOfTag(dcmFileArg, 0x0010, 0x0010, isPathArg); // 患者名
            if (strTmp2.EndsWith("%00")==true){strTmp2 = strTmp2.Substring(0,strTmp2.Length-3); }
            if (strTmp2 == null) { strTmp2 = ""; }
            else { strRtn = strTmp2.Trim(); }
          }
          if (strTmp2.Length == 0) { strRtn = "NO_NAME"; }
          break;
        case "PTID":
          strTmp3 = "";
          if (dcmFileArg != null) {
            strTmp3 = getStrPathElementOfTag(dcmFileArg, 0x0010, 0x0020, isPathArg); // 患者ID
            if (strTmp3.EndsWith("%00")==true){strTmp3 = strTmp3.Substring(0,strTmp3.Length-3); }
            if (strTmp3 == null) { strTmp3 = ""; }
            else { strRtn = strTmp3.Trim(); }
          }
          if (strTmp3.Length == 0) { strRtn = "NO_ID"; }
          break;
        case "PTBIRTH":
          strTmp4 = "";
          if (dcmFileArg != null) {
            strTmp4 = getStrPathElementOfTag(dcmFileArg, 0x0010, 0x0030, isPathArg); // 生年月日
            if (strTmp4.EndsWith("%00")==true){strTmp4 = strTmp4.Substring(0,strTmp4.Length-3); }
            if (strTmp4 == null) { strTmp4 = ""; }
            else { strRtn = strTmp4.Trim(); }
          }
          if (strTmp4.Length == 0) { strRtn = "NO_DATE"; }
          break;
        case "PTSEX":
          strTmp5 = "";
          if (dcmFileArg != null) {
            strTmp5 = getStrPathElementOfTag(dcmFileArg, 0x0010, 0x0040, isPathArg); // 性別
            if (strTmp5.EndsWith("%00")==true){strTmp5 = strTmp5.Substring(0,strTmp5.Length-3); }
            if (strTmp5 == null) { strTmp5 = ""; }
            else { strRtn = strTmp5.Trim(); }
          }
          if (strTmp5.Length == 0) { strRtn = "NO_SEX"; }
          break;
        case "PTAGE":
          strTmp = "";
          if (dcmFileArg != null) {
            strTmp = getStrPathElementOfTag(dcmFileArg, 0x0010, 0x1010, isPathArg); // 年齢
            if (strTmp.EndsWith("%00")==true){strTmp = strTmp.Substring(0,strTmp.Length-3); }
            if (strTmp == null) { strTmp = ""; } else { strRtn = strTmp.Trim(); }
          }
          if (strTmp.Length == 0) { strRtn = "NO_AGE"; }
          break;
        case "STDATE":
          strTmp2 = "";
          if (dcmFileArg != null) {
            strTmp2 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0020, isPathArg); // 検査日付
            if (strTmp2.EndsWith("%00")==true){strTmp2 = strTmp2.Substring(0,strTmp2.Length-3); }
            if (strTmp2 == null) { strTmp2 = ""; }
            else { strRtn = strTmp2.Trim(); }
          }
          if (strTmp2.Length == 0) { strRtn = "NO_DATE"; }
          break;
        case "STYEAR":
          strTmp3 = "";
          if (dcmFileArg != null) {
            strTmp3 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0020, isPathArg); // 検査日付
            if (strTmp3.EndsWith("%00")==true){strTmp3 = strTmp3.Substring(0,strTmp3.Length-3); }
            if (strTmp3 == null) { strTmp3 = ""; }
            else {
              strRtn = strTmp3.Trim();
              // For a date in YYYYMMDD form this keeps the first four characters (YYYY); a shorter
              // value is used whole.
              if (4 <= strRtn.Length) { strRtn = strRtn.Substring(0, 4); }
            }
          }
          if (strTmp3.Length == 0) { strRtn = "NO_YEAR"; }
          break;
        case "STMONTH":
          strTmp4 = "";
          if (dcmFileArg != null) {
            strTmp4 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0020, isPathArg); // 検査日付
            if (strTmp4.EndsWith("%00")==true){strTmp4 = strTmp4.Substring(0,strTmp4.Length-3); }
            if (strTmp4 == null) { strTmp4 = ""; }
            else {
              strRtn = strTmp4.Trim();
              // Takes characters five and six (MM) when there are at least six; otherwise the
              // whole trimmed value is kept.
              if (6 <= strRtn.Length) { strRtn = strRtn.Substring(4, 2); }
            }
          }
          if (strTmp4.Length == 0) { strRtn = "NO_MONTH"; }
          break;
        case "STMDAY":
          strTmp5 = "";
          if (dcmFileArg != null) {
            strTmp5 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0020, isPathArg); // 検査日付
            if (strTmp5.EndsWith("%00")==true){strTmp5 = strTmp5.Substring(0,strTmp5.Length-3); }
            if (strTmp5 == null) { strTmp5 = ""; }
            else {
              strRtn = strTmp5.Trim();
              // Takes characters seven and eight (DD) when there are at least eight; otherwise the
              // whole trimmed value is kept.
              if (8 <= strRtn.Length) { strRtn = strRtn.Substring(6, 2); }
            }
          }
          if (strTmp5.Length == 0) { strRtn = "NO_M_DAY"; }
          break;
        case "STMODAL":
          strTmp = "";
          if (dcmFileArg != null) {
            strTmp = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0060, isPathArg); // 画像検査機器
            if (strTmp.EndsWith("%00")==true){strTmp = strTmp.Substring(0,strTmp.Length-3); }
            if (strTmp == null) { strTmp = ""; } else { strRtn = strTmp.Trim(); }
          }
          if (strTmp.Length == 0) { strRtn = "NO_MODALITY"; }
          break;
        case "STID":
          strTmp2 = "";
          if (dcmFileArg != null) {
            strTmp2 = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x0010, isPathArg); // 検査ID
            if (strTmp2.EndsWith("%00")==true){strTmp2 = strTmp2.Substring(0,strTmp2.Length-3); }
            if (strTmp2 == null) { strTmp2 = ""; }
            else { strRtn = strTmp2.Trim(); }
          }
          if (strTmp2.Length == 0) { strRtn = "NO_ID"; }
          break;
        case "SEID":
          strTmp3 = "";
          if (dcmFileArg != null) {
            strTmp3 = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x0011, isPathArg); // 系列ID
            if (strTmp3.EndsWith("%00")==true){strTmp3 = strTmp3.Substring(0,strTmp3.Length-3); }
            if (strTmp3 == null) { strTmp3 = ""; } else { strRtn = strTmp3.Trim(); }
          }
          if (strTmp3.Length == 0) { strRtn = "NO_SERIES"; }
          break;
        case "ACID":
          strTmp4 = "";
          if (dcmFileArg != null) {
            strTmp4 = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x0012, isPathArg); // 獲得ID
            if (strTmp4.EndsWith("%00")==true){strTmp4 = strTmp4.Substring(0,strTmp4.Length-3); }
            if (strTmp4 == null) { strTmp4 = ""; } else { strRtn = strTmp4.Trim(); }
          }
          if (strTmp4.Length == 0) { strRtn = "NO_ACQUISITION"; }
          break;
        // INID and INNUM are aliases that read the same tag.
        case "INID":
        case "INNUM":
          strTmp5 = "";
          if (dcmFileArg != null) {
            strTmp5 = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x0013, isPathArg); // 画像番号
            if (strTmp5.EndsWith("%00")==true){strTmp5 = strTmp5.Substring(0,strTmp5.Length-3); }
            if (strTmp5 == null) { strTmp5 = ""; } else { strRtn = strTmp5.Trim(); }
          }
          if (strTmp5.Length == 0) { strRtn = "NO_INSTANCE"; }
          break;
        case "STUID":
          strTmp = "";
          if (dcmFileArg != null) {
            strTmp = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x000d, isPathArg); // 検査UID
            if (strTmp.EndsWith("%00")==true){strTmp = strTmp.Substring(0,strTmp.Length-3); }
            if (strTmp == null) { strTmp = ""; } else { strRtn = strTmp.Trim(); }
          }
          if (strTmp.Length == 0) { strRtn = "NO_Study_Instance_UID"; }
          break;
        case "SEUID":
          strTmp2 = "";
          if (dcmFileArg != null) {
            strTmp2 = getStrPathElementOfTag(dcmFileArg, 0x0020, 0x000e, isPathArg); // 系列UID
            if (strTmp2.EndsWith("%00")==true){strTmp2 = strTmp2.Substring(0,strTmp2.Length-3); }
            if (strTmp2 == null) { strTmp2 = ""; } else { strRtn = strTmp2.Trim(); }
          }
          if (strTmp2.Length == 0) { strRtn = "NO_Series_Instance_UID"; }
          break;
        case "INUID":
          strTmp3 = "";
          if (dcmFileArg != null) {
            strTmp3 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0018, isPathArg); // インスタンスUID
            if (strTmp3.EndsWith("%00")==true){strTmp3 = strTmp3.Substring(0,strTmp3.Length-3); }
            if (strTmp3 == null) { strTmp3 = ""; } else { strRtn = strTmp3.Trim(); }
          }
          if (strTmp3.Length == 0) { strRtn = "NO_SOP_Instance_UID"; }
          break;
        case "ACCN":
          strTmp4 = "";
          if (dcmFileArg != null) {
            strTmp4 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x0050, isPathArg); // 受付番号
            if (strTmp4.EndsWith("%00")==true){strTmp4 = strTmp4.Substring(0,strTmp4.Length-3); }
            if (strTmp4 == null) { strTmp4 = ""; } else {strRtn = strTmp4.Trim(); }
          }
          if (strTmp4.Length == 0) { strRtn = "NO_Accession_Number"; }
          break;
        case "STDESC":
          strTmp5 = "";
          if (dcmFileArg != null) {
            strTmp5 = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x1030, isPathArg); // 検査説明
            if (strTmp5.EndsWith("%00")==true){strTmp5 = strTmp5.Substring(0,strTmp5.Length-3); }
            if (strTmp5 == null) { strTmp5 = ""; } else { strRtn = strTmp5.Trim(); }
          }
          if (strTmp5.Length == 0) { strRtn = "NO_Study_Description"; }
          break;
        case "SEDESC":
          strTmp = "";
          if (dcmFileArg != null) {
            strTmp = getStrPathElementOfTag(dcmFileArg, 0x0008, 0x103e, isPathArg); // 系列説明
            if (strTmp.EndsWith("%00")==true){strTmp = strTmp.Substring(0,strTmp.Length-3); }
            if (strTmp == null) { strTmp = ""; } else { strRtn = strTmp.Trim(); }
          }
          if (strTmp.Length == 0) { strRtn = "NO_Series_Description"; }
          break;
        case "SQNAME":
          strTmp2 = "";
          if (dcmFileArg != null) {
            strTmp2 = getStrPathElementOfTag(dcmFileArg, 0x0018, 0x0024, isPathArg); // シーケンス名
            if (strTmp2.EndsWith("%00")==true){strTmp2 = strTmp2.Substring(0,strTmp2.Length-3); }
            if (strTmp2 == null) { strTmp2 = ""; } else { strRtn = strTmp2.Trim(); }
          }
          if (strTmp2.Length == 0) { strRtn = "NO_Sequence_Name"; }
          break;
        // The trim commands edit the value built so far in the group instead of replacing it.
        case "TRIM":
          strRtn = strRtn.Trim();
          break;
        case "TRIMSTART":
          strRtn = strRtn.TrimStart();
          break;
        case "TRIMEND":
          strRtn = strRtn.TrimEnd();
          break;
        case "SUBSTRING":
          strTmp3 = "";
          // Start and length are decimal, and a missing or non-numeric argument counts as 0. With
          // "abcdef", "SUBSTRING 1 3" gives "bcd". "SUBSTRING 4 3" falls back because 4 + 3 > 6,
          // using the optional third argument, or "" if there is none.
          if (cmdPath.i10Arg(1) < 0 || cmdPath.i10Arg(2) < 0
           || strRtn.Length < (cmdPath.i10Arg(1) + cmdPath.i10Arg(2))) {
            strTmp3 = cmdPath.strArg(3);
            if (strTmp3 == null) { strRtn = ""; } else { strRtn = strTmp3; }
          }
          else {
            strRtn = strRtn.Substring(cmdPath.i10Arg(1), cmdPath.i10Arg(2));
          }
          break;
        case "RSUBSTRING":
          strTmp4 = "";
          // The first argument counts back from the end and the second is the length. With
          // "abcdef", "RSUBSTRING 3 2" starts at 6 - 3 = 3 and gives "de". A first argument beyond
          // the length, or a length larger than the first argument, falls back as SUBSTRING does.
          if (cmdPath.i10Arg(1) < 0 || cmdPath.i10Arg(2) < 0
           || strRtn.Length < cmdPath.i10Arg(1) || cmdPath.i10Arg(1) < cmdPath.i10Arg(2)) {
            strTmp4 = cmdPath.strArg(3);
            if (strTmp4 == null) { strRtn = ""; } else { strRtn = strTmp4; }
          }
          else {
            strRtn = strRtn.Substring(strRtn.Length - cmdPath.i10Arg(1), cmdPath.i10Arg(2));
          }
          break;
        case "REPLACE":
          // A missing argument skips the command. Any exception from Replace, such as for an empty
          // search string, is swallowed and leaves strRtn unchanged.
          if (strRtn == null || cmdPath.strArg(1) == null
           || cmdPath.strArg(2) == null) { continue; }
          try {
            strRtn = strRtn.Replace(cmdPath.strArg(1), cmdPath.strArg(2));
          }
          catch { }
          break;
        case "ELIM":
          if (strRtn == null || cmdPath.strArg(1) == null) { continue; }
          try {
            strRtn = strRtn.Replace(cmdPath.strArg(1), "");
          }
          catch { }
          break;
          // Pads the value on the right with the tail of the template until it reaches the
          // template's length: value "7" with template "000" gives "700". A value at least as long
          // as the template is unchanged.
          case "LEFTOVER":
          strArg1 = cmdPath.strArg(1);
          if(strArg1 == null) continue;
          if(strRtn == null) strRtn = "";
          if(strRtn.Length < strArg1.Length) strRtn += strArg1.Substring(strRtn.Length, strArg1.Length - strRtn.Length);
          break; 
          // Pads on the left with the head of the template, reading it from argument 1 as LEFTOVER
          // does: value "7" with template "000" gives "007".
          case "RIGHTOVER":
          strArg2 = cmdPath.strArg(1);
          if(strArg2 == null) continue;
          if(strRtn == null) strRtn = "";
          if(strRtn.Length < strArg2.Length) strRtn = strArg2.Substring(0, strArg2.Length - strRtn.Length) + strRtn;
          break;
        case "TOUPPER": // 大文字化
          if (strRtn == null) { continue; }
          strRtn = strRtn.ToUpper();
          break;
        case "TOLOWER": // 小文字化
          if (strRtn == null) { continue; }
          strRtn = strRtn.ToLower();
          break;
        case "INITIAL": // イニシャル化
        {
          // Keeps the first character of each word followed by '.', where the listed characters
          // separate words; "ab_cd ef" becomes "a.c.e.". Each source character adds at most two
          // characters, so twice the length plus one NUL slot always fits.
          bool isInitPrev = true;
          char[] achrDest = new char[strRtn.Length * 2 + 1];
          int iDest = 0;
          for (int iSrc = 0; iSrc < strRtn.Length; ++iSrc) {
            char chrSrc = strRtn[iSrc];
            switch (chrSrc) {
            case ' ': // 半角SP
            case '\t': // 水平TAB
            case '\n': // UNIX改行
            case '-': // ハイフン
            case '_': // アンダーバー
            case '^': // キャレット
            case '\0': // NUL:
              isInitPrev = true;
              break;
            default:
              if (isInitPrev) {
                achrDest[iDest++] = chrSrc;
                achrDest[iDest++] = '.';
              }
              isInitPrev = false;
              break;
            }
          }
          // The NUL is written but left out of the result, because the string is built from the
          // first iDest characters only.
          achrDest[iDest] = '\0';
          strRtn = new string(achrDest, 0, iDest);
        }
          break;
        }
      }

      // ':', '\\' and the platform's separator are kept so that drive letters and folder
      // separators from ODIR, RDIR or the script survive. Every other character that file names
      // cannot hold becomes '_'. '\\' then becomes the platform's separator.
      if (isPathArg) {
        // With isPathArg false the result is returned exactly as built. The invalid set comes from
        // the platform, so the same script can give different names on different systems.
        char[] achrTmp = Path.GetInvalidFileNameChars();
        foreach (char chrTmp in achrTmp) {
          if (':' == chrTmp || '\\' == chrTmp || Path.DirectorySeparatorChar == chrTmp) { continue; }
          // CR and LF are kept when isCrLfOk is set, even in path mode.
          if (isCrLfOk && ('\r' == chrTmp || '\n' == chrTmp)) { continue; }
          strRtn = strRtn.Replace(chrTmp, '_');
        }
        strRtn = strRtn.Replace('\\', Path.DirectorySeparatorChar);
      }
      return strRtn;
    }
    /// <summary>タグの値を経路の一要素として取得する</summary>
    static private string getStrPathElementOfTag(dcmFile dcmFileArg, int iGroup, int iElement, bool isPathArg)
    {
      // Reads the tag as text through dcmFile.getStrPathOfTag; outside path mode the raw value is
      // returned, null included. In path mode every file-name-invalid character becomes '_',
      // including the platform's separator, unlike the final pass in calcPath, which keeps it.
      string str = dcmFileArg.getStrPathOfTag(iGroup, iElement);
      if (str == null || !isPathArg) { return str; }
      foreach (char chr in Path.GetInvalidFileNameChars()) {
        str = str.Replace(chr, '_');
      }
      string strCore = str.EndsWith("%00") ? str.Substring(0, str.Length - 3) : str;
      // A value made only of dots and spaces, ignoring a trailing "%00", has its dots turned into
      // '_', so "." becomes "_" and ".." becomes "__".
      if (strCore.Trim().Trim('.').Length == 0) { str = str.Replace('.', '_'); }
      return str;
    }
    #endregion
    #region 文字列から経路生成コマンドのインスタンスを生成する
    /// <summary>設定文書の記述を解析して経路生成コマンドのインスタンスを生成する</summary>
    /// <param name="strArg">設定文書中の経路生成コマンド</param>
    /// <returns>真ならエラーが発生した</returns>
    public bool readString(string strArg)
    {
      // インスタンスに記憶しておく
      m_strOrg = strArg;

      // コマンドの分割
      char[] achrToken = { '\t' };
      try {
        // Dropping empty entries makes repeated tabs count as one, so "ODIR\t\tx" yields the same
        // tokens as "ODIR\tx".
        m_astrArg = m_strOrg.Split(achrToken
          , System.StringSplitOptions.RemoveEmptyEntries);
      } catch (System.Exception ex) {
        m_strError = PathCmd_str.readString_splitError
          + "\n" + String.Format(PathCmd_str._LOCATION, strArg)
          + "\n" + String.Format(PathCmd_str._EX_MSG, ex.Message)
          + "\n" + ex.StackTrace;
        return true;
      }

      // 引数文字列を10進数文字列
      m_i10Arg = new int[m_astrArg.Length];
      m_is10Num = new bool[m_astrArg.Length];
      for (int iLoop = 0; iLoop < m_astrArg.Length; ++iLoop) {
        m_is10Num[iLoop] = false;
        try {
          // Decimal tokens are trimmed before parsing. A token that fails to parse keeps 0 and a
          // false flag.
          m_i10Arg[iLoop] = System.Convert.ToInt32(m_astrArg[iLoop].Trim());
          m_is10Num[iLoop] = true;
        } catch { }
      }

      // 16進数引数の10進整数化
      m_i16Arg = new int[m_astrArg.Length];
      m_is16Num = new bool[m_astrArg.Length];
      for (int iLoop = 0; iLoop < m_astrArg.Length; ++iLoop) {
        m_is16Num[iLoop] = false;
        try {
          // Parsing in base 16 accepts an optional "0x" prefix but no surrounding spaces, since
          // this token is not trimmed.
          m_i16Arg[iLoop]
            = System.Convert.ToInt32(m_astrArg[iLoop], 16);
          m_is16Num[iLoop] = true;
        } catch { }
      }

      return false;
    }
    #endregion
    #region 各引数の取得
    #region 命令の添字を入力して命令内容を知る
    /// <summary>
    /// Returns the token at iArg, or null when the command has fewer tokens. TAIL, TAG and the
    /// fallback arguments rely on this null to detect an omitted argument, and each miss also
    /// records a message in strError.
    /// </summary>
    public string strArg(int iArg)
    {
      if (m_astrArg == null || m_astrArg.Length <= iArg) {
        m_strError = String.Format(PathCmd_str.strArg_argNotSet, iArg)
                   + "\n" + m_strOrg;
        return null;
      }
      return m_astrArg[iArg];
    }
    #endregion
    #region 引数が10進数かどうか判定する
    public bool is10NumArg(int iArg)
    {
      if (m_astrArg == null || m_astrArg.Length <= iArg) { return false; }
      return m_is10Num[iArg];
    }
    #endregion
    #region 引数が16進数かどうか判定する
    public bool is16NumArg(int iArg)
    {
      if (m_astrArg == null || m_astrArg.Length <= iArg) { return false; }
      return m_is16Num[iArg];
    }
    #endregion
    #region 引数が10進数の変換結果を返す
    /// <summary>
    /// Returns 0 both for a missing token and for a non-decimal one, so callers cannot tell either
    /// case from an explicit 0.
    /// </summary>
    public int i10Arg(int iArg)
    {
      if(is10NumArg(iArg)) { return m_i10Arg[iArg]; }
      return 0;
    }
    #endregion
    #region 引数が16進数の変換結果を返す
    /// <summary>
    /// Works like i10Arg for the hexadecimal parse, which is why TAG's greater-than-zero test also
    /// rejects a missing or non-hexadecimal group or element.
    /// </summary>
    public int i16Arg(int iArg)
    {
      if (is16NumArg(iArg)) { return m_i16Arg[iArg]; }
      return 0;
    }
    #endregion
    #endregion
  }
}
