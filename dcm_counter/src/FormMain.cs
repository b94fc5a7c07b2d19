/*
 * Counts files per study across a folder tree and lists the result in a filterable grid.
 * btnStart_Click checks the base folder, saves the options, resets all state through clearLists
 * and enables timerMain. Each unpaused tick calls findOneFile, which advances a depth-first walk
 * kept in m_lstAstrDir, m_lstICurDirPos, m_astrFile and m_iFilePos and hands one file to
 * processFile. processFile loads the file with dcmFile, reads DICOM tags and adds it to parallel
 * per-study lists keyed by study UID. The tick, not findOneFile, advances m_iFilePos, so a failed
 * file can be retried or skipped. When the walk ends or is stopped, the tick calls updateList,
 * which rebuilds the grid from those lists through the name, ID, modality and date filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using dcm_lib;

namespace dcm_counter
{
  public partial class FormMain : Form
  {
    #region member variables
    //設定
    dcm_counter.Properties.Settings
      appSetting= dcm_counter.Properties.Settings.Default;//プロパティ操作


    //基底フォルダ名
    string m_strBaseDir;

    //方お案じ--先に見る方
    //  current pos, total pos
    List<string[]> m_lstAstrDir;
    /// <summary>
    /// Walk stack, one entry per depth below the base folder. m_lstAstrDir holds each level's
    /// sorted subfolders, and m_lstICurDirPos holds the index being visited at the same level. Both
    /// lists must be pushed and popped together.
    /// </summary>
    List<int> m_lstICurDirPos;

    //position in files
    //  io allocation reducing
    string[] m_astrFile;
    /// <summary>
    /// Index of the next file in m_astrFile. findOneFile resets it to 0 whenever it loads a
    /// folder's files but never increments it. timerMain_Tick increments it after a success or a
    /// skip and leaves it alone for a retry. A value equal to m_astrFile.Length means the current
    /// folder's files are used up.
    /// </summary>
    int m_iFilePos;

    //count of scanned file successfully
    int m_iFileCount;


    //filters
    //for avoiding same instance uid
    List<string> m_lstStrInsUid;//scanned instance uid
    /// <summary>
    /// Parallel to m_lstStrInsUid: same index, the file that first carried that UID.
    /// </summary>
    List<string> m_lstStrDcmFilename;//assiciated filename

    //for listing and filtering
    List<string> m_lstStrStUid;
    /// <summary>
    /// Parallel per-study lists, all indexed like m_lstStrStUid. The three int lists hold indexes
    /// into m_lstStrPatId, m_lstStrPatName and m_lstStrMod, which hold each distinct value once.
    /// </summary>
    List<int> m_lstIStSlice;
    List<int> m_lstIStPatId;
    List<int> m_lstIStPatName;
    List<int> m_lstIStMod;
    /// <summary>
    /// One study date and time per study, built from the first file of that study. updateList's
    /// date filter compares against these values.
    /// </summary>
    List<DateTime> m_lstDtSt;
    /// <summary>
    /// Distinct values only, in the order first seen. An index stored in the per-study int lists
    /// stays valid until clearLists replaces the lists.
    /// </summary>
    List<string> m_lstStrPatId;
    List<string> m_lstStrPatName;
    List<string> m_lstStrMod;


    //flags
    bool m_isLoaded;
    //動いてるか
    bool m_isStarted;
    //止まってるか
    bool m_isPaused;
    /// <summary>
    /// True only while timerMain_Tick runs. A nested tick that starts meanwhile returns at once.
    /// </summary>
    bool m_isTicking;
    //読み込みが終了したかどうか
    bool m_isFinished;
    #endregion /*member variables*/


    /// <summary>
    /// constructor
    /// </summary>
    public FormMain()
    {
      //バージョンアップ申告
      if (appSetting.dtInstall < new DateTime(1900, 1, 1))
      {
        // A dtInstall before 1900 is taken as unset. Upgrade is tried first, and the current time
        // is stored only if the value is still unset.
        appSetting.Upgrade();
        if (appSetting.dtInstall < new DateTime(1900, 1, 1)) { appSetting.dtInstall = DateTime.Now; }
      }

      // Stays false until FormMain_Load has applied the saved language index, so
      // cmBLang_SelectedIndexChanged can tell a user's change from the load.
      this.m_isLoaded = false;

      // The UI culture must be set before InitializeComponent, because ApplyResources reads the
      // resources of the current culture. Case 0 and unknown values keep the system culture.
      switch (appSetting.iLang)
      {
        default:
        case 0:
          break;
        case 1:
          System.Threading.Thread.CurrentThread.CurrentUICulture
            = new System.Globalization.CultureInfo("en");
          break;
        case 2:
          System.Threading.Thread.CurrentThread.CurrentUICulture
            = new System.Globalization.CultureInfo("ja");
          break;
      }

      // Creates the controls and applies the localized resources. Every handler below assumes the
      // controls exist, so code that touches a control must stay after this call.
      this.InitializeComponent();

      // No scan runs until btnStart_Click sets this. The timer is not enabled by the designer
      // code, so no tick fires before then.
      this.m_isStarted = false;
      this.m_isPaused = false;

      this.m_isTicking = false;

      return;
    }

    /// <summary>
    /// clear lists
    /// </summary>
    private void clearLists()
    {
      // An empty walk stack means the current folder is m_strBaseDir. With m_astrFile null, the
      // first findOneFile call loads the base folder's files.
      this.m_lstAstrDir = new List<string[]>();
      this.m_lstICurDirPos = new List<int>();
      this.m_astrFile = null;
      this.m_iFilePos = 0;
      this.m_iFileCount = 0;

      // All the UID and study lists are replaced together, so their shared indexes start aligned
      // at zero.
      this.m_lstStrInsUid = new List<string>();
      this.m_lstStrDcmFilename = new List<string>();
      this.m_lstStrStUid = new List<string>();
      this.m_lstIStSlice = new List<int>();
      this.m_lstIStPatId = new List<int>();
      this.m_lstIStPatName = new List<int>();
      this.m_lstIStMod = new List<int>();
      this.m_lstDtSt = new List<DateTime>();
      this.m_lstStrPatId = new List<string>();
      this.m_lstStrPatName = new List<string>();
      this.m_lstStrMod = new List<string>();
      // Cleared here so a new run does not stop on the previous run's end flag.
      this.m_isFinished = false;

      return;
    }

    /// <summary>
    /// get current dir
    /// </summary>
    /// <returns>full path of current dir, or m_strBaseDir at top level</returns>
    private string getStrCurDir()
    {
      // -1 when the stack is empty, which means the base folder itself.
      int iLayer = this.m_lstICurDirPos.Count - 1;

      if (iLayer < 0) return this.m_strBaseDir;

      // Example: with m_lstAstrDir = [[A, B], [B\x, B\y]] and positions [1, 0], the top level is 1
      // and the result is B\x. Entries are paths as GetDirectories returned them, already joined
      // with their parent, so no path joining is needed here.
      return this.m_lstAstrDir[iLayer][this.m_lstICurDirPos[iLayer]];
    }

    //<summary>
    //<<get current file>>
    //</summary>
    //<returns>
    //!=null: full path, ==null: NG
    //</returns>
    private string getStrCurFile()
    {
      // null when no file list is loaded or the position is outside it.
      if (this.m_astrFile == null) return null;
      if (this.m_iFilePos < 0) return null;
      if (this.m_astrFile.Length <= this.m_iFilePos) return null;

      return this.m_astrFile[this.m_iFilePos];
    }

    /// <summary>
    /// PB更新
    /// </summary>
    private void updatePBarScan()
    {
      // Nested fraction, innermost level first. Example: file 5 of 10 in subfolder index 1 of 4 at
      // the only depth gives (0.5 + 1) / 4 = 0.375. It is only reached once a current file exists,
      // so m_astrFile.Length is at least 1 and the result stays below 1.
      double rTmp = (double)this.m_iFilePos / (double)this.m_astrFile.Length;

      // Walks from the deepest level up. Each level's position is scaled by its sibling count, and
      // the finer fraction from the level below sits inside it.
      for (int i = this.m_lstICurDirPos.Count - 1; 0 <= i; i--)
      {
        rTmp = (rTmp + this.m_lstICurDirPos[i]) / this.m_lstAstrDir[i].Length;
      }

      // Scales the fraction to the bar's Maximum, which comes from the designer resources. The
      // cast truncates toward zero.
      this.pBarScan.Value = (int)(this.pBarScan.Maximum * rTmp);

      // Refresh paints the bar at once instead of waiting for a later paint message.
      this.pBarScan.Refresh();

      return;
    }

    /// <summary>
    /// 1ファイル読み込み
    /// </summary>
    /// <returns>false: 成功 or 次のファイル, true: 終わり</returns>
    private bool findOneFile()
    {
      try
      {
        // Depth-first walk in sorted order. First load the current folder's files. Once they are
        // used up, step into its first subfolder. If it has none, climb to the nearest unfinished
        // sibling. A folder's files are always read before its subfolders.
        while (this.m_astrFile == null || this.m_astrFile.Length <= this.m_iFilePos)
        {
          //init
          if (this.m_astrFile == null)
          {
            // If the base folder cannot be read, this throws. The outer catch reports it and
            // returns true.
            this.m_astrFile = System.IO.Directory.GetFiles(getStrCurDir());
            // Sorted with the default string comparer. Files are processed in this order, and the
            // progress fraction follows it.
            Array.Sort(this.m_astrFile);
            this.m_iFilePos = 0;
            // Loops back to test the new list. An empty folder fails the length test at once and
            // falls through to the subfolder step.
            continue;//while
          }


          // Files of the current folder are used up, so try to descend.
          // A folder that cannot be read is treated as having no deeper dir, so the walk moves on.
          string[] astrDir;
          try
          {
            astrDir = System.IO.Directory.GetDirectories(getStrCurDir());
          }
          catch (UnauthorizedAccessException)
          {
            astrDir = null;
          }
          catch (IOException)
          {
            astrDir = null;
          }

          //if found deeper dir,
          if (astrDir != null && 0 < astrDir.Length)
          {
            // Sorted before the push, so the positions in m_lstICurDirPos index a stable order.
            Array.Sort(astrDir);
            this.m_lstAstrDir.Add(astrDir);
            // Pushed together with m_lstAstrDir, so both stacks keep the same depth.
            this.m_lstICurDirPos.Add(0);

            // Now resolves to the first subfolder in sorted order.
            string strDir = getStrCurDir();
            // Unlike GetDirectories above, this call has no local catch. An exception here reaches
            // the outer catch, which returns true.
            this.m_astrFile = System.IO.Directory.GetFiles(strDir);
            Array.Sort(this.m_astrFile);
            this.m_iFilePos = 0;
            continue;//while
          }


          //search higher layer
          int iLayer = 0;
          for (; ; )
          {
            // Re-read on each pass, because the pop below shrinks the stack.
            iLayer = this.m_lstICurDirPos.Count - 1;

            // Stack empty means the whole tree is done. This returns false, not an error. The tick
            // sees m_isFinished and runs the final listing.
            if (iLayer < 0)
            {
              MessageBox.Show(
                this, FormMain_str.findOneFile_finished, FormMain_str._COUNTER_NAME);
              this.m_isFinished = true;
              return false;
            }

            //found higher dir not done
            if (this.m_lstICurDirPos[iLayer] < 
              this.m_lstAstrDir[iLayer].Length - 1)
              break;

            // This level has no siblings left, so pop it and test the parent on the next pass.
            this.m_lstAstrDir.RemoveAt(iLayer);
            this.m_lstICurDirPos.RemoveAt(iLayer);
          }



          //goto next dir
          this.m_lstICurDirPos[iLayer]++;
          // getStrCurDir now returns the next sibling at the level where the climb stopped.
          // Example: with level lengths [2, 3] and positions [0, 2], level 1 is at its last entry
          // and is popped. Level 0 has 0 < 1 and breaks the loop, and the increment gives [1], so
          // the next folder is the base's second subfolder.
          this.m_astrFile = System.IO.Directory.GetFiles(getStrCurDir());
          Array.Sort(this.m_astrFile);
          this.m_iFilePos = 0;
          continue;
        }


        //get current file name
        string strFile = getStrCurFile();
        // The loop above only exits with a valid position, so null here is reported as an error.
        if (strFile == null)
        {
          MessageBox.Show(
            this, FormMain_str.findOneFile_failed, FormMain_str._COUNTER_NAME);

          // true makes the tick treat this as a failed file.
          return true;
        }


        //process
        updatePBarScan();
        // updatePBarScan runs before processing, so the bar shows the file about to be read.
        // processFile's result is passed through unchanged: false for a counted or skipped file,
        // true for a rejected one.
        return processFile(strFile);
      }
      catch (Exception exc)
      {
        // Exceptions from folder listing and from processFile both end here. The tick gets true in
        // either case and offers retry, skip or cancel.
        MessageBox.Show(
          FormMain_str.findOneFile_error + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );

        return true;
      }
    }

    /// <summary>
    /// ファイル内容を評価してリストに積む
    /// </summary>
    /// <param name="strFileArg">probed file</param>
    /// <returns>false: 成功, true: 失敗</returns>
    private bool processFile(String strFileArg)
    {
      // The path is shown before loading, so a slow file is visible by name while it is read.
      this.txtBMsg.Text = string.Format(FormMain_str.processFile_processing, strFileArg);
      this.txtBMsg.Refresh();


      /*load*/

      dcmFile dcmTarget = new dcmFile();
      // A true result from loadFile is not treated as an error. The file is passed over without
      // being counted.
      if (dcmTarget.loadFile(strFileArg))
      {
        return false;
      }


      /*check instanceUID*/

      if (this.chkBInsUidDup.Checked)
      {
        // Tag (0002,0003) is the Media Storage SOP Instance UID in the file meta header. This
        // check runs only while chkBInsUidDup is checked.
        string strInsUid = dcmTarget.getStrDataOfTag(0x0002, 0x0003).Trim();
        // An empty UID after Trim is an error whether or not it would be a duplicate.
        if (strInsUid.Length < 1)
        {
          MessageBox.Show(this
            , FormMain_str.processFile_noInsUid + "\n"
            + string.Format(FormMain_str._FILE, strFileArg)
            , FormMain_str._COUNTER_NAME
            );
          return true;
        }

        // Exact, case-sensitive match after Trim. The first file with a UID is kept. Any later one
        // is reported together with the first and counted as an error.
        int iIdx = this.m_lstStrInsUid.FindIndex(strInsUid.Equals);
        // FindIndex with the string's Equals returns the index needed to look up the first file's
        // name in the parallel list.
        if (0 <= iIdx)
        {
          //show error
          string strFile2 = this.m_lstStrDcmFilename[iIdx];
          MessageBox.Show(this
            , FormMain_str.processFile_sameUid + "\n"
            + string.Format(FormMain_str._FILE1, strFileArg) + "\n"
            + string.Format(FormMain_str._FILE2, strFile2)
            , FormMain_str._COUNTER_NAME
            );
          return true;
        }

        //add uid data
        this.m_lstStrDcmFilename.Add(strFileArg);
        // Recorded before the study checks below, so the UID stays listed even if this file fails
        // later in this method.
        this.m_lstStrInsUid.Add(strInsUid);
      }


      /*get/update StudyInstanceUID*/

      string strStUid = dcmTarget.getStrDataOfTag(0x0020, 0x000d).Trim();
      // Tag (0020,000D), the Study Instance UID, is the grouping key for every per-study list.
      if (strStUid.Length < 1)
      {
        // With chkBStUid checked, a file without a study UID is skipped silently and not counted.
        // Otherwise it is an error.
        if (this.chkBStUid.Checked) return false;

        MessageBox.Show(this
          , FormMain_str.processFile_noStudyUid + "\n" 
          + string.Format(FormMain_str._FILE, strFileArg)
          , FormMain_str._COUNTER_NAME
          );
        return true;
      }
      // Only the first file seen for a study fixes its patient ID, name, modality and date. Later
      // files of that study only add to its count.
      if (!this.m_lstStrStUid.Contains(strStUid))
      {
        //新しいID
        string strPatId = dcmTarget.getStrDataOfTag(0x0010, 0x0020).Trim();
        // Contains followed by FindIndex gives the index whether the value is new or already
        // listed. An empty value is stored like any other.
        if (!this.m_lstStrPatId.Contains(strPatId))
        {
          this.m_lstStrPatId.Add(strPatId);
        }
        int iPatId = this.m_lstStrPatId.FindIndex(strPatId.Equals);


        //新しい名前
        string strPatName = dcmTarget.getStrDataOfTag(0x0010, 0x0010).Trim();
        // Tag (0010,0010) is the patient name. It uses the same add-once-then-index pattern as the
        // ID above.
        if (!this.m_lstStrPatName.Contains(strPatName))
        {
          this.m_lstStrPatName.Add(strPatName);
        }
        int iPatName = this.m_lstStrPatName.FindIndex(strPatName.Equals);


        //新しいモダリティ
        string strMod = dcmTarget.getStrDataOfTag(0x0008, 0x0060).Trim();
        // Tag (0008,0060) is the modality, handled the same way.
        if (!this.m_lstStrMod.Contains(strMod))
        {
          this.m_lstStrMod.Add(strMod);
        }
        int iMod = this.m_lstStrMod.FindIndex(strMod.Equals);
        
        
        //日付
        string strDate = dcmTarget.getStrDataOfTag(0x0008, 0x0020).Trim();
        // Tags (0008,0020) and (0008,0030) are the study date and study time.
        string strTime = dcmTarget.getStrDataOfTag(0x0008, 0x0030).Trim();

        // Date is read as YYYYMMDD, and missing parts default to 1970, 1 and 1. Non-digit text
        // throws FormatException, and an out-of-range month or day throws from DateTime. Both end
        // up in findOneFile's catch as an error.
        int iYear = (strDate.Length < 4) ? 1970 : Convert.ToInt32(strDate.Substring(0, 4));
        int iMonth = (strDate.Length < 6) ? 1 : Convert.ToInt32(strDate.Substring(4, 2));
        int iDay = (strDate.Length < 8) ? 1 : Convert.ToInt32(strDate.Substring(6, 2));

        // Time parts default to 0 the same way as the date parts. For example, a 4-character time
        // such as 1425 gives 14:25:00.
        int iHour = (strTime.Length < 2) ? 0 : Convert.ToInt32(strTime.Substring(0, 2));
        int iMinute = (strTime.Length < 4) ? 0 : Convert.ToInt32(strTime.Substring(2, 2));
        int iSecond = (strTime.Length < 6) ? 0 : Convert.ToInt32(strTime.Substring(4, 2));
        // Time is read as HHMMSS.fff. Milliseconds are taken from positions 7 to 9 only when the
        // text has at least 10 characters. Example: 142530.123 gives 14:25:30.123, while 142530.5
        // gives 14:25:30.000.
        int iMilli = (strTime.Length < 10) ? 0 : Convert.ToInt32(strTime.Substring(7, 3));

        // This constructor also throws for an hour above 23 or a minute or second above 59, and
        // that reaches findOneFile's catch too. At that point nothing has been added to the study
        // lists yet, though any new patient ID, name and modality values are already listed.
        DateTime dtTmp = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond, iMilli);


        //属性追加
        this.m_lstStrStUid.Add(strStUid);
        // Starts at 0 because the increment below also counts this first file.
        this.m_lstIStSlice.Add(0);
        // Each of the six per-study lists gets one entry here, which keeps their shared index.
        // Adding to one without the others would misalign updateList's reads.
        this.m_lstIStPatId.Add(iPatId);
        this.m_lstIStPatName.Add(iPatName);
        this.m_lstIStMod.Add(iMod);
        this.m_lstDtSt.Add(dtTmp);


      }

      // Looks the study up again, so the same step serves both new and existing studies.
      int iStIdx = this.m_lstStrStUid.FindIndex(strStUid.Equals);
      this.m_lstIStSlice[iStIdx]++;

      // Counts only files that reached a study. Skipped and rejected files are not included.
      this.m_iFileCount++;
      // The running total is shown after each counted file during the scan, not only at the end.
      this.txtBFileCount.Text = this.m_iFileCount.ToString();
      this.txtBFileCount.Refresh();

      return false;
    }

    /// <summary>
    /// build the list view
    /// </summary>
    private void updateList()
    {
      this.txtBMsg.Text = FormMain_str.updateList_prepairing;
      this.txtBMsg.Refresh();


      //display no data
      if (this.m_iFileCount < 1)
      {
        // With nothing counted, the grid is left as it was, unlike the filter errors below, which
        // clear it first. This also covers btnUpdate before any scan, when the lists are still
        // null and the count holds its default 0.
        MessageBox.Show(this
          , FormMain_str.updateList_empty + ""
          , FormMain_str._COUNTER_NAME
          );
        return;
      }


      //リストビューの作成
      this.dataGridView1.Rows.Clear();
      // Columns are rebuilt on every call, so any column order the user set by dragging resets to
      // this order.
      this.dataGridView1.Columns.Clear();
      this.dataGridView1.Columns.Add("PatName", FormMain_str.updateList_colPatName);
      this.dataGridView1.Columns.Add("PatId", FormMain_str.updateList_colPatId);
      this.dataGridView1.Columns.Add("Mod", FormMain_str.updateList_colMod);
      this.dataGridView1.Columns.Add("Slice", FormMain_str.updateList_colSlice);
      this.dataGridView1.Columns.Add("StDate", FormMain_str.updateList_colStDate);
      this.dataGridView1.Columns.Add("StTime", FormMain_str.updateList_colStTime);

      //name
      string strName = this.txtBFiltPatName.Text.Trim();
      // Exact match after Trim. If an enabled filter value was never scanned, this returns with
      // the grid already cleared.
      int iName = this.m_lstStrPatName.FindIndex(strName.Equals);
      if (iName < 0 && this.chkBFiltPatName.Checked)
      {
        MessageBox.Show(this, string.Format(FormMain_str.updateList_patNameNotFound, strName),
          FormMain_str._COUNTER_NAME);
        return;
      }

      //id
      string strId = this.txtBFiltPatId.Text.Trim();
      // Same rule as the name filter: the text must equal a scanned ID exactly, case included.
      int iId = this.m_lstStrPatId.FindIndex(strId.Equals);
      if (iId < 0 && this.chkBFiltPatId.Checked)
      {
        MessageBox.Show(this, string.Format(FormMain_str.updateList_patIdNotFound, strId),
          FormMain_str._COUNTER_NAME);
        return;
      }

      //modality
      string strMod = this.txtBFiltMod.Text.Trim();
      int iMod = this.m_lstStrMod.FindIndex(strMod.Equals);
      if (iMod < 0 && this.chkBFiltMod.Checked)
      {
        MessageBox.Show(this, string.Format(FormMain_str.updateList_modalityNotFound, strMod),
          FormMain_str._COUNTER_NAME);
        return;
      }

      //staDate
      DateTime dtStFrom = this.dtPickerFrom.Value;
      // The date filter covers whole days on both ends. To is moved to the next midnight and
      // compared with <, so From equal to To gives a 24-hour window. A row is skipped when being
      // in range equals the invert flag.
      dtStFrom = new DateTime(dtStFrom.Year, dtStFrom.Month, dtStFrom.Day, 0, 0, 0, 0);
      // The pickers' time of day is dropped, so only their dates count.
      DateTime dtStTo = this.dtPickerTo.Value;
      dtStTo = new DateTime(dtStTo.Year, dtStTo.Month, dtStTo.Day, 0, 0, 0, 0);
      // If To falls before From, the range is empty. Every row is then dropped with invert off,
      // and every row is kept with invert on.
      dtStTo += new TimeSpan(1, 0, 0, 0);


      //content
      int iCount = 0;
      // Filters combine with AND: a row appears only if it passes every enabled filter.
      for (int i = 0; i < this.m_lstStrStUid.Count; i++)
      {
        //name
        int iTmpName = this.m_lstIStPatName[i];
        // With invert off, only rows matching the filter value are kept. With invert on, only
        // non-matching rows are kept.
        if (this.chkBFiltPatName.Checked &&
          ((iTmpName == iName && this.chkBFiltPatNameInv.Checked)
            || (iTmpName != iName && !this.chkBFiltPatNameInv.Checked)))
          continue;

        //id
        int iTmpId = this.m_lstIStPatId[i];
        if (this.chkBFiltPatId.Checked &&
          ((iTmpId == iId && this.chkBFiltPatIdInv.Checked)
            || (iTmpId != iId && !this.chkBFiltPatIdInv.Checked)))
          continue;

        //modality
        int iTmpMod = this.m_lstIStMod[i];
        if (this.chkBFiltMod.Checked &&
          ((iTmpMod == iMod && this.chkBFiltModInv.Checked)
            || (iTmpMod != iMod && !this.chkBFiltModInv.Checked)))
          continue;

        //study date
        if (this.chkBFiltDate.Checked &&
          ((dtStFrom <= this.m_lstDtSt[i] && this.m_lstDtSt[i] < dtStTo)
            == this.chkBFiltDateInv.Checked))
          continue;


        //add data
        string strSlice = this.m_lstIStSlice[i].ToString();
        // ToShortDateString and ToShortTimeString use the thread's CurrentCulture, which the
        // constructor's language choice leaves unchanged. The short time format drops seconds.
        string strStDate = this.m_lstDtSt[i].ToShortDateString();
        string strStTime = this.m_lstDtSt[i].ToShortTimeString();

        // The order must match the Columns.Add calls above.
        string[] astrTmp = new string[6]
        {
          this.m_lstStrPatName[iTmpName],
          this.m_lstStrPatId[iTmpId],
          this.m_lstStrMod[iTmpMod],
          strSlice,
          strStDate,
          strStTime
        };
        // Rows.Add with a string array fills the cells in column order.
        this.dataGridView1.Rows.Add(astrTmp);


        iCount++;
      }


      //処理数更新
      this.txtBMsg.Text = FormMain_str.updateList_updated;
      this.txtBMsg.Refresh();

      // Shows the rows kept by the filters, while txtBFileCount shows every counted file.
      this.txtBCount.Text = iCount.ToString();
      this.txtBCount.Refresh();

      return;
    }

    /// <summary>
    /// フォント更新
    /// </summary>
    /// <param name="fontArg"></param>
    private void updateFont(Font fontArg)
    {
      // null falls back to a fixed default font.
      Font fontTmp = ((fontArg != null) ? fontArg : new Font("MS UI Gothic", 9.0f));

      this.dataGridView1.DefaultCellStyle.Font = fontTmp;
      // Persisted with the other settings when the form closes.
      this.appSetting.fontGridCell = fontTmp;

      // Example: a 9-point bold font gives the family name, then the pt text formatted with 9,
      // then the bold text.
      string strTmp = fontTmp.FontFamily.Name;
      strTmp += string.Format(FormMain_str.updateFont_pt, fontTmp.SizeInPoints);
      if (fontTmp.Bold) strTmp += FormMain_str.updateFont_bold;
      if (fontTmp.Italic) strTmp += FormMain_str.updateFont_italic;
      if (fontTmp.Underline) strTmp += FormMain_str.updateFont_underline;
      if (fontTmp.Strikeout) strTmp += FormMain_str.updateFont_strikeout;

      this.txtBFont.Text = strTmp;

      return;
    }

    /// <summary>
    /// check basedir is valid
    /// </summary>
    /// <returns>false: OK, true: invalid</returns>
    private bool checkBaseDir()
    {
      //get target dir
      this.m_strBaseDir = misc.MyPath.formatPath(this.txtBDir.Text.Trim());
      // Inverted result: true means invalid, and m_strBaseDir is set either way.
      if (this.m_strBaseDir.Length < 1)
      {
        MessageBox.Show(this, FormMain_str.btnOpenDir_Click_notSet, FormMain_str._COUNTER_NAME);
        return true;
      }

      //check found
      if (!Directory.Exists(this.m_strBaseDir))
      {
        MessageBox.Show(this, FormMain_str.btnOpenDir_Click_notExist, FormMain_str._COUNTER_NAME);
        return true;
      }

      return false;
    }


    /*#region controller overridden*/
    /////////////////////

    private void FormMain_Load(object sender, EventArgs e)
    {
      try
      {
        //位置とサイズを調整
        misc.Wnd.setWithinScreen(this, appSetting.ptFormMain, appSetting.szFormMain, new Size(578, 486));

        //設定読み込み
        this.txtBDir.Text = appSetting.strBaseDir;
        // Restores the options saved by the last btnStart_Click into the checkboxes. They are
        // stored again only on the next start.
        this.chkBInsUidDup.Checked = appSetting.isInsUidDup;
        this.chkBStUid.Checked = appSetting.isStUid;
        this.chkBIgnoreError.Checked = appSetting.isIgnoreError;

        //言語
        int iIdx = appSetting.iLang;
        // An out-of-range stored index falls back to 0.
        if (iIdx < 0 || this.cmBLang.Items.Count <= iIdx) iIdx = 0;
        this.cmBLang.SelectedIndex = iIdx;


        // Set after SelectedIndex is assigned, so the change handler does not show the restart
        // message while the form loads.
        this.m_isLoaded = true;

        //フォントサイズの表示
        this.updateFont(appSetting.fontGridCell);
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
        return;
      }
    }

    private void FormMain_Resize(object sender, EventArgs e)
    {
      try
      {
        // The grid height follows the client height minus 338 pixels, and the message box width
        // follows the client width minus 109, so both grow with the form.
        this.dataGridView1.Height = this.ClientSize.Height - 338;
        this.txtBMsg.Width = this.ClientSize.Width - 97 - 12;

      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
        return;
      }
    }

    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      //位置とサイズを保存
      appSetting.szFormMain = this.Size;
      appSetting.ptFormMain = this.Location;

      //保存
      appSetting.Save();
    }

    /////////////////////
    /*#endregion controller overridden*/


    /*#region controller functions*/
    /////////////////////

    private void timerMain_Tick(object sender, EventArgs e)
    {
      // Guards against re-entry. A MessageBox shown inside a tick runs a message loop, and the 10
      // ms timer keeps firing meanwhile. The flag is cleared in finally, so the paused early
      // return also releases it.
      if (m_isTicking) return;
      try
      {
        this.m_isTicking = true;

        bool isFinish = false;

        //スタートしてないなら終了
        if (!this.m_isStarted)
        {
          // A stop from btnStart_Click arrives here. The cleared m_isStarted sends this tick
          // straight to the finish block, which disables the timer.
          isFinish = true;
        }

        //スタートしてて止まってるならスルー
        if (!isFinish && this.m_isPaused)
        {
          // Returning keeps the timer running, so resuming needs no restart. finally clears
          // m_isTicking.
          return;
        }

        //ファイルを一個拾ってきて処理
        if (!isFinish)
        {
          // true is an error. Yes keeps m_iFilePos and retries the same file on the next tick. No
          // skips it, and Cancel ends the scan. With errors ignored, it always skips.
          if (findOneFile()) 
          {
            //エラー
            if (this.chkBIgnoreError.Checked)
            {
              this.m_iFilePos++;//ひとつパス（エラー無視）
              //続き
            }
            else
            {
              DialogResult dr = MessageBox.Show(this
                , FormMain_str.timerMain_Tick_askRetryAbortCancel
                , FormMain_str._COUNTER_NAME
                , MessageBoxButtons.YesNoCancel
                , MessageBoxIcon.Question
                , MessageBoxDefaultButton.Button1
              );

              if (dr == DialogResult.Cancel)
              {
                //終了
                isFinish = true;
              }
              else if (dr == DialogResult.No)
              {
                //ひとつパス（エラー無視）
                this.m_iFilePos++;
                //続き
              }
            }
          }
          else
          {
            // Processed, skipped or finished: move on to the next file.
            this.m_iFilePos++;
            //続き
          }
        }

        //ファイル取得に失敗
        if (this.m_isFinished) isFinish = true;

        //終了処理
        if (isFinish)
        {
          // The finish block runs on a real end, a Cancel or a stop. In each case the bar is
          // filled and the list is built from what was counted so far.
          this.pBarScan.Value = this.pBarScan.Maximum;
          this.updateList();
          this.dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

          this.txtBMsg.Text = "finished";
          this.txtBMsg.Refresh();

          // This is the only place in this code where the timer is disabled.
          this.timerMain.Enabled = false;
          this.m_isStarted = false;
          this.btnPause.Enabled = false;
          this.btnStart.Text = FormMain_str._BTN_START;
        }
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );

        return;
      }
      finally
      {
        this.m_isTicking = false;
      }
    }

    private void btnRefDir_Click(object sender, EventArgs e)
    {
      try
      {
        FolderBrowserDialog dlg = new FolderBrowserDialog();
        dlg.Description = FormMain_str.btnRefDir_Click_description;
        dlg.SelectedPath = misc.MyPath.strPathDirExistUp(this.txtBDir.Text, false);

        // Cancel leaves txtBDir unchanged.
        if (DialogResult.OK != dlg.ShowDialog(this))
        {
          //yet
          dlg.Dispose();
          return;
        }

        //パス書き込み
        this.txtBDir.Text = dlg.SelectedPath;
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnOpenDir_Click(object sender, EventArgs e)
    {
      try
      {
        //check and get target path
        if (checkBaseDir()) return;

        //open dir
        System.Diagnostics.Process.Start(this.m_strBaseDir);
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnStart_Click(object sender, EventArgs e)
    {
      try
      {
        // Pause is cleared on both start and stop, so a new run never begins paused.
        this.m_isPaused = false;
        this.btnPause.Text = FormMain_str._BTN_PAUSE;


        //中止処理
        if (this.m_isStarted)
        {
          //stop
          this.m_isStarted = false;
          // Only the flag changes here. The timer stays enabled, and the next tick builds the list
          // and disables it.
          this.btnPause.Enabled = false;
          this.btnStart.Text = FormMain_str._BTN_START;
          return;
        }


        //開始処理
        if (checkBaseDir())
        {
          //最初に戻す
          this.m_isStarted = false;
          // An invalid folder leaves the previous lists and grid as they were, because clearLists
          // has not run yet.
          this.btnPause.Enabled = false;
          this.btnStart.Text = FormMain_str._BTN_START;
          return;
        }

        //パスを保存
        appSetting.strBaseDir = m_strBaseDir;
        // Options are stored before the lists are reset. They reach disk only when the form
        // closes.
        appSetting.isInsUidDup = this.chkBInsUidDup.Checked;
        appSetting.isStUid = this.chkBStUid.Checked;
        appSetting.isIgnoreError = this.chkBIgnoreError.Checked;

        //清掃
        this.clearLists();

        this.m_isStarted = true;
        this.btnPause.Enabled = true;
        this.btnStart.Text = FormMain_str._BTN_STOP;

        // Enabled last, after the lists exist, because the first tick calls findOneFile straight
        // away.
        this.timerMain.Enabled = true;
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnPause_Click(object sender, EventArgs e)
    {
      try
      {
        // Pause only flips the flag that timerMain_Tick checks, so the walk position is kept.
        this.m_isPaused = !this.m_isPaused;
        this.btnPause.Text =
          (this.m_isPaused ? FormMain_str._BTN_RESUME : FormMain_str._BTN_PAUSE);
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void chkBFiltDate_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Enables the date inputs only while the date filter is on. updateList reads chkBFiltDate
        // itself, so the change applies at the next list build.
        this.chkBFiltDateInv.Enabled = this.chkBFiltDate.Checked;
        this.dtPickerFrom.Enabled = this.chkBFiltDate.Checked;
        this.dtPickerTo.Enabled = this.chkBFiltDate.Checked;

      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void chkBFiltPatName_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Same pattern for the patient name filter and its invert box.
        this.chkBFiltPatNameInv.Enabled = this.chkBFiltPatName.Checked;
        this.txtBFiltPatName.Enabled = this.chkBFiltPatName.Checked;

      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void chkBFiltPatId_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Same pattern for the patient ID filter.
        this.chkBFiltPatIdInv.Enabled = this.chkBFiltPatId.Checked;
        this.txtBFiltPatId.Enabled = this.chkBFiltPatId.Checked;

      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void chkBFiltMod_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Same pattern for the modality filter.
        this.chkBFiltModInv.Enabled = this.chkBFiltMod.Checked;
        this.txtBFiltMod.Enabled = this.chkBFiltMod.Checked;

      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnUpdate_Click(object sender, EventArgs e)
    {
      try
      {
        // Re-applies the current filters to the lists from the last scan without rescanning.
        // During a scan it shows the studies counted so far.
        this.updateList();
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void cmBLang_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.m_isLoaded)
        {
          MessageBox.Show(this, FormMain_str.cmBLang_SelectedIndexChanged_Msg
            , FormMain_str._COUNTER_NAME);

          // Saved only. The new language applies at the next start, since the culture is chosen in
          // the constructor.
          appSetting.iLang = this.cmBLang.SelectedIndex;
        }
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnAbout_Click(object sender, EventArgs e)
    {
      try
      {
        // Shown modally over this form.
        AboutBoxCounter abtBox = new AboutBoxCounter();
        abtBox.ShowDialog(this);
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    private void btnFont_Click(object sender, EventArgs e)
    {
      try
      {
        FontDialog fntDlg = new FontDialog();
        // The dialog opens on the grid's current font.
        fntDlg.Font = this.dataGridView1.DefaultCellStyle.Font;

        if (DialogResult.OK != fntDlg.ShowDialog(this))
        {
          //yet
          fntDlg.Dispose();
          return;
        }

        // updateFont applies, stores and describes the chosen font.
        this.updateFont(fntDlg.Font);

        fntDlg.Dispose();
      }
      catch (Exception exc)
      {
        MessageBox.Show(
          FormMain_str._PROG_ERR + "\n"
          + string.Format(FormMain_str._EX_MSG, exc.Message)
          + "\n"
          + exc.StackTrace
          , FormMain_str._COUNTER_NAME
        );
      }
    }

    /////////////////////
    /*#endregion controller functions*/

    #region Windows フォーム デザイナは生成されたコードをサポートされているコードを必要とする 

    /// <summary> 
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary> 
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
        // components holds timerMain, so disposing the container also disposes the timer.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary> 
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
      this.label1 = new System.Windows.Forms.Label();
      this.txtBDir = new System.Windows.Forms.TextBox();
      this.btnRefDir = new System.Windows.Forms.Button();
      this.btnOpenDir = new System.Windows.Forms.Button();
      this.btnStart = new System.Windows.Forms.Button();
      this.dataGridView1 = new System.Windows.Forms.DataGridView();
      this.label2 = new System.Windows.Forms.Label();
      this.txtBMsg = new System.Windows.Forms.TextBox();
      this.timerMain = new System.Windows.Forms.Timer(this.components);
      this.label3 = new System.Windows.Forms.Label();
      this.btnPause = new System.Windows.Forms.Button();
      this.label5 = new System.Windows.Forms.Label();
      this.chkBInsUidDup = new System.Windows.Forms.CheckBox();
      this.chkBStUid = new System.Windows.Forms.CheckBox();
      this.chkBIgnoreError = new System.Windows.Forms.CheckBox();
      this.chkBFiltDate = new System.Windows.Forms.CheckBox();
      this.dtPickerFrom = new System.Windows.Forms.DateTimePicker();
      this.dtPickerTo = new System.Windows.Forms.DateTimePicker();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.chkBFiltPatId = new System.Windows.Forms.CheckBox();
      this.txtBFiltPatId = new System.Windows.Forms.TextBox();
      this.chkBFiltMod = new System.Windows.Forms.CheckBox();
      this.txtBFiltMod = new System.Windows.Forms.TextBox();
      this.btnUpdate = new System.Windows.Forms.Button();
      this.chkBFiltDateInv = new System.Windows.Forms.CheckBox();
      this.chkBFiltPatIdInv = new System.Windows.Forms.CheckBox();
      this.chkBFiltModInv = new System.Windows.Forms.CheckBox();
      this.pBarScan = new System.Windows.Forms.ProgressBar();
      this.chkBFiltPatName = new System.Windows.Forms.CheckBox();
      this.txtBFiltPatName = new System.Windows.Forms.TextBox();
      this.chkBFiltPatNameInv = new System.Windows.Forms.CheckBox();
      this.label4 = new System.Windows.Forms.Label();
      this.txtBFileCount = new System.Windows.Forms.TextBox();
      this.cmBLang = new System.Windows.Forms.ComboBox();
      this.label25 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.btnAbout = new System.Windows.Forms.Button();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.txtBFont = new System.Windows.Forms.TextBox();
      this.btnFont = new System.Windows.Forms.Button();
      this.txtBCount = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AccessibleDescription = null;
      this.label1.AccessibleName = null;
      resources.ApplyResources(this.label1, "label1");
      this.label1.Font = null;
      this.label1.Name = "label1";
      // 
      // txtBDir
      // 
      this.txtBDir.AccessibleDescription = null;
      this.txtBDir.AccessibleName = null;
      resources.ApplyResources(this.txtBDir, "txtBDir");
      this.txtBDir.BackgroundImage = null;
      this.txtBDir.Font = null;
      this.txtBDir.Name = "txtBDir";
      // 
      // btnRefDir
      // 
      this.btnRefDir.AccessibleDescription = null;
      this.btnRefDir.AccessibleName = null;
      resources.ApplyResources(this.btnRefDir, "btnRefDir");
      this.btnRefDir.BackgroundImage = null;
      this.btnRefDir.Font = null;
      this.btnRefDir.Name = "btnRefDir";
      this.btnRefDir.UseVisualStyleBackColor = true;
      this.btnRefDir.Click += new System.EventHandler(this.btnRefDir_Click);
      // 
      // btnOpenDir
      // 
      this.btnOpenDir.AccessibleDescription = null;
      this.btnOpenDir.AccessibleName = null;
      resources.ApplyResources(this.btnOpenDir, "btnOpenDir");
      this.btnOpenDir.BackgroundImage = null;
      this.btnOpenDir.Font = null;
      this.btnOpenDir.Name = "btnOpenDir";
      this.btnOpenDir.UseVisualStyleBackColor = true;
      this.btnOpenDir.Click += new System.EventHandler(this.btnOpenDir_Click);
      // 
      // btnStart
      // 
      this.btnStart.AccessibleDescription = null;
      this.btnStart.AccessibleName = null;
      resources.ApplyResources(this.btnStart, "btnStart");
      this.btnStart.BackgroundImage = null;
      this.btnStart.Font = null;
      this.btnStart.Name = "btnStart";
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // dataGridView1
      // 
      this.dataGridView1.AccessibleDescription = null;
      this.dataGridView1.AccessibleName = null;
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.AllowUserToOrderColumns = true;
      resources.ApplyResources(this.dataGridView1, "dataGridView1");
      this.dataGridView1.BackgroundImage = null;
      this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Font = null;
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.ReadOnly = true;
      this.dataGridView1.RowTemplate.Height = 21;

      // 
      // label2
      // 
      this.label2.AccessibleDescription = null;
      this.label2.AccessibleName = null;
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // txtBMsg
      // 
      this.txtBMsg.AccessibleDescription = null;
      this.txtBMsg.AccessibleName = null;
      resources.ApplyResources(this.txtBMsg, "txtBMsg");
      this.txtBMsg.BackgroundImage = null;
      this.txtBMsg.Font = null;
      this.txtBMsg.Name = "txtBMsg";
      this.txtBMsg.ReadOnly = true;
      // 
      // timerMain
      // 
      this.timerMain.Interval = 10;
      this.timerMain.Tick += new System.EventHandler(this.timerMain_Tick);
      // 
      // label3
      // 
      this.label3.AccessibleDescription = null;
      this.label3.AccessibleName = null;
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // btnPause
      // 
      this.btnPause.AccessibleDescription = null;
      this.btnPause.AccessibleName = null;
      resources.ApplyResources(this.btnPause, "btnPause");
      this.btnPause.BackgroundImage = null;
      this.btnPause.Font = null;
      this.btnPause.Name = "btnPause";
      this.btnPause.UseVisualStyleBackColor = true;
      this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
      // 
      // label5
      // 
      this.label5.AccessibleDescription = null;
      this.label5.AccessibleName = null;
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // chkBInsUidDup
      // 
      this.chkBInsUidDup.AccessibleDescription = null;
      this.chkBInsUidDup.AccessibleName = null;
      resources.ApplyResources(this.chkBInsUidDup, "chkBInsUidDup");
      this.chkBInsUidDup.BackgroundImage = null;
      this.chkBInsUidDup.Font = null;
      this.chkBInsUidDup.Name = "chkBInsUidDup";
      this.chkBInsUidDup.UseVisualStyleBackColor = true;
      // 
      // chkBStUid
      // 
      this.chkBStUid.AccessibleDescription = null;
      this.chkBStUid.AccessibleName = null;
      resources.ApplyResources(this.chkBStUid, "chkBStUid");
      this.chkBStUid.BackgroundImage = null;
      this.chkBStUid.Checked = true;
      this.chkBStUid.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkBStUid.Font = null;
      this.chkBStUid.Name = "chkBStUid";
      this.chkBStUid.UseVisualStyleBackColor = true;
      // 
      // chkBIgnoreError
      // 
      this.chkBIgnoreError.AccessibleDescription = null;
      this.chkBIgnoreError.AccessibleName = null;
      resources.ApplyResources(this.chkBIgnoreError, "chkBIgnoreError");
      this.chkBIgnoreError.BackgroundImage = null;
      this.chkBIgnoreError.Font = null;
      this.chkBIgnoreError.Name = "chkBIgnoreError";
      this.chkBIgnoreError.UseVisualStyleBackColor = true;
      // 
      // chkBFiltDate
      // 
      this.chkBFiltDate.AccessibleDescription = null;
      this.chkBFiltDate.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltDate, "chkBFiltDate");
      this.chkBFiltDate.BackgroundImage = null;
      this.chkBFiltDate.Font = null;
      this.chkBFiltDate.Name = "chkBFiltDate";
      this.chkBFiltDate.UseVisualStyleBackColor = true;
      this.chkBFiltDate.CheckedChanged += new System.EventHandler(this.chkBFiltDate_CheckedChanged);
      // 
      // dtPickerFrom
      // 
      this.dtPickerFrom.AccessibleDescription = null;
      this.dtPickerFrom.AccessibleName = null;
      resources.ApplyResources(this.dtPickerFrom, "dtPickerFrom");
      this.dtPickerFrom.BackgroundImage = null;
      this.dtPickerFrom.CalendarFont = null;
      this.dtPickerFrom.CustomFormat = null;
      this.dtPickerFrom.Font = null;
      this.dtPickerFrom.Name = "dtPickerFrom";
      // 
      // dtPickerTo
      // 
      this.dtPickerTo.AccessibleDescription = null;
      this.dtPickerTo.AccessibleName = null;
      resources.ApplyResources(this.dtPickerTo, "dtPickerTo");
      this.dtPickerTo.BackgroundImage = null;
      this.dtPickerTo.CalendarFont = null;
      this.dtPickerTo.CustomFormat = null;
      this.dtPickerTo.Font = null;
      this.dtPickerTo.Name = "dtPickerTo";
      // 
      // label6
      // 
      this.label6.AccessibleDescription = null;
      this.label6.AccessibleName = null;
      resources.ApplyResources(this.label6, "label6");
      this.label6.Font = null;
      this.label6.Name = "label6";
      // 
      // label7
      // 
      this.label7.AccessibleDescription = null;
      this.label7.AccessibleName = null;
      resources.ApplyResources(this.label7, "label7");
      this.label7.Font = null;
      this.label7.Name = "label7";
      // 
      // chkBFiltPatId
      // 
      this.chkBFiltPatId.AccessibleDescription = null;
      this.chkBFiltPatId.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltPatId, "chkBFiltPatId");
      this.chkBFiltPatId.BackgroundImage = null;
      this.chkBFiltPatId.Font = null;
      this.chkBFiltPatId.Name = "chkBFiltPatId";
      this.chkBFiltPatId.UseVisualStyleBackColor = true;
      this.chkBFiltPatId.CheckedChanged += new System.EventHandler(this.chkBFiltPatId_CheckedChanged);
      // 
      // txtBFiltPatId
      // 
      this.txtBFiltPatId.AccessibleDescription = null;
      this.txtBFiltPatId.AccessibleName = null;
      resources.ApplyResources(this.txtBFiltPatId, "txtBFiltPatId");
      this.txtBFiltPatId.BackgroundImage = null;
      this.txtBFiltPatId.Font = null;
      this.txtBFiltPatId.Name = "txtBFiltPatId";
      // 
      // chkBFiltMod
      // 
      this.chkBFiltMod.AccessibleDescription = null;
      this.chkBFiltMod.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltMod, "chkBFiltMod");
      this.chkBFiltMod.BackgroundImage = null;
      this.chkBFiltMod.Font = null;
      this.chkBFiltMod.Name = "chkBFiltMod";
      this.chkBFiltMod.UseVisualStyleBackColor = true;
      this.chkBFiltMod.CheckedChanged += new System.EventHandler(this.chkBFiltMod_CheckedChanged);
      // 
      // txtBFiltMod
      // 
      this.txtBFiltMod.AccessibleDescription = null;
      this.txtBFiltMod.AccessibleName = null;
      resources.ApplyResources(this.txtBFiltMod, "txtBFiltMod");
      this.txtBFiltMod.BackgroundImage = null;
      this.txtBFiltMod.Font = null;
      this.txtBFiltMod.Name = "txtBFiltMod";
      // 
      // btnUpdate
      // 
      this.btnUpdate.AccessibleDescription = null;
      this.btnUpdate.AccessibleName = null;
      resources.ApplyResources(this.btnUpdate, "btnUpdate");
      this.btnUpdate.BackgroundImage = null;
      this.btnUpdate.Font = null;
      this.btnUpdate.Name = "btnUpdate";
      this.btnUpdate.UseVisualStyleBackColor = true;
      this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
      // 
      // chkBFiltDateInv
      // 
      this.chkBFiltDateInv.AccessibleDescription = null;
      this.chkBFiltDateInv.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltDateInv, "chkBFiltDateInv");
      this.chkBFiltDateInv.BackgroundImage = null;
      this.chkBFiltDateInv.Font = null;
      this.chkBFiltDateInv.Name = "chkBFiltDateInv";
      this.chkBFiltDateInv.UseVisualStyleBackColor = true;
      // 
      // chkBFiltPatIdInv
      // 
      this.chkBFiltPatIdInv.AccessibleDescription = null;
      this.chkBFiltPatIdInv.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltPatIdInv, "chkBFiltPatIdInv");
      this.chkBFiltPatIdInv.BackgroundImage = null;
      this.chkBFiltPatIdInv.Font = null;
      this.chkBFiltPatIdInv.Name = "chkBFiltPatIdInv";
      this.chkBFiltPatIdInv.UseVisualStyleBackColor = true;
      // 
      // chkBFiltModInv
      // 
      this.chkBFiltModInv.AccessibleDescription = null;
      this.chkBFiltModInv.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltModInv, "chkBFiltModInv");
      this.chkBFiltModInv.BackgroundImage = null;
      this.chkBFiltModInv.Font = null;
      this.chkBFiltModInv.Name = "chkBFiltModInv";
      this.chkBFiltModInv.UseVisualStyleBackColor = true;
      // 
      // pBarScan
      // 
      this.pBarScan.AccessibleDescription = null;
      this.pBarScan.AccessibleName = null;
      resources.ApplyResources(this.pBarScan, "pBarScan");
      this.pBarScan.BackgroundImage = null;
      this.pBarScan.Font = null;
      this.pBarScan.Name = "pBarScan";
      // 
      // chkBFiltPatName
      // 
      this.chkBFiltPatName.AccessibleDescription = null;
      this.chkBFiltPatName.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltPatName, "chkBFiltPatName");
      this.chkBFiltPatName.BackgroundImage = null;
      this.chkBFiltPatName.Font = null;
      this.chkBFiltPatName.Name = "chkBFiltPatName";
      this.chkBFiltPatName.UseVisualStyleBackColor = true;
      this.chkBFiltPatName.CheckedChanged += new System.EventHandler(this.chkBFiltPatName_CheckedChanged);
      // 
      // txtBFiltPatName
      // 
      this.txtBFiltPatName.AccessibleDescription = null;
      this.txtBFiltPatName.AccessibleName = null;
      resources.ApplyResources(this.txtBFiltPatName, "txtBFiltPatName");
      this.txtBFiltPatName.BackgroundImage = null;
      this.txtBFiltPatName.Font = null;
      this.txtBFiltPatName.Name = "txtBFiltPatName";
      // 
      // chkBFiltPatNameInv
      // 
      this.chkBFiltPatNameInv.AccessibleDescription = null;
      this.chkBFiltPatNameInv.AccessibleName = null;
      resources.ApplyResources(this.chkBFiltPatNameInv, "chkBFiltPatNameInv");
      this.chkBFiltPatNameInv.BackgroundImage = null;
      this.chkBFiltPatNameInv.Font = null;
      this.chkBFiltPatNameInv.Name = "chkBFiltPatNameInv";
      this.chkBFiltPatNameInv.UseVisualStyleBackColor = true;
      // 
      // label4
      // 
      this.label4.AccessibleDescription = null;
      this.label4.AccessibleName = null;
      resources.ApplyResources(this.label4, "label4");
      this.label4.Font = null;
      this.label4.Name = "label4";
      // 
      // txtBFileCount
      // 
      this.txtBFileCount.AccessibleDescription = null;
      this.txtBFileCount.AccessibleName = null;
      resources.ApplyResources(this.txtBFileCount, "txtBFileCount");
      this.txtBFileCount.BackgroundImage = null;
      this.txtBFileCount.Font = null;
      this.txtBFileCount.Name = "txtBFileCount";
      this.txtBFileCount.ReadOnly = true;
      // 
      // cmBLang
      // 
      this.cmBLang.AccessibleDescription = null;
      this.cmBLang.AccessibleName = null;
      resources.ApplyResources(this.cmBLang, "cmBLang");
      this.cmBLang.BackgroundImage = null;
      this.cmBLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmBLang.Font = null;
      this.cmBLang.FormattingEnabled = true;
      this.cmBLang.Items.AddRange(new object[] {
            resources.GetString("cmBLang.Items"),
            resources.GetString("cmBLang.Items1"),
            resources.GetString("cmBLang.Items2")});
      this.cmBLang.Name = "cmBLang";
      this.cmBLang.SelectedIndexChanged += new System.EventHandler(this.cmBLang_SelectedIndexChanged);
      // 
      // label25
      // 
      this.label25.AccessibleDescription = null;
      this.label25.AccessibleName = null;
      resources.ApplyResources(this.label25, "label25");
      this.label25.Name = "label25";
      // 
      // label8
      // 
      this.label8.AccessibleDescription = null;
      this.label8.AccessibleName = null;
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // btnAbout
      // 
      this.btnAbout.AccessibleDescription = null;
      this.btnAbout.AccessibleName = null;
      resources.ApplyResources(this.btnAbout, "btnAbout");
      this.btnAbout.BackgroundImage = null;
      this.btnAbout.Font = null;
      this.btnAbout.Name = "btnAbout";
      this.btnAbout.UseVisualStyleBackColor = true;
      this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
      // 
      // label9
      // 
      this.label9.AccessibleDescription = null;
      this.label9.AccessibleName = null;
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // label10
      // 
      this.label10.AccessibleDescription = null;
      this.label10.AccessibleName = null;
      resources.ApplyResources(this.label10, "label10");
      this.label10.Font = null;
      this.label10.Name = "label10";
      // 
      // txtBFont
      // 
      this.txtBFont.AccessibleDescription = null;
      this.txtBFont.AccessibleName = null;
      resources.ApplyResources(this.txtBFont, "txtBFont");
      this.txtBFont.BackgroundImage = null;
      this.txtBFont.Font = null;
      this.txtBFont.Name = "txtBFont";
      this.txtBFont.ReadOnly = true;
      // 
      // btnFont
      // 
      this.btnFont.AccessibleDescription = null;
      this.btnFont.AccessibleName = null;
      resources.ApplyResources(this.btnFont, "btnFont");
      this.btnFont.BackgroundImage = null;
      this.btnFont.Font = null;
      this.btnFont.Name = "btnFont";
      this.btnFont.UseVisualStyleBackColor = true;
      this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
      // 
      // txtBCount
      // 
      this.txtBCount.AccessibleDescription = null;
      this.txtBCount.AccessibleName = null;
      resources.ApplyResources(this.txtBCount, "txtBCount");
      this.txtBCount.BackgroundImage = null;
      this.txtBCount.Font = null;
      this.txtBCount.Name = "txtBCount";
      this.txtBCount.ReadOnly = true;
      // 
      // label11
      // 
      this.label11.AccessibleDescription = null;
      this.label11.AccessibleName = null;
      resources.ApplyResources(this.label11, "label11");
      this.label11.Font = null;
      this.label11.Name = "label11";
      // 
      // FormMain
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.label11);
      this.Controls.Add(this.txtBCount);
      this.Controls.Add(this.btnFont);
      this.Controls.Add(this.txtBFont);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.btnAbout);
      this.Controls.Add(this.cmBLang);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label25);
      this.Controls.Add(this.txtBFileCount);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.pBarScan);
      this.Controls.Add(this.chkBFiltModInv);
      this.Controls.Add(this.chkBFiltPatNameInv);
      this.Controls.Add(this.chkBFiltPatIdInv);
      this.Controls.Add(this.chkBFiltDateInv);
      this.Controls.Add(this.btnUpdate);
      this.Controls.Add(this.chkBFiltMod);
      this.Controls.Add(this.txtBFiltMod);
      this.Controls.Add(this.txtBFiltPatName);
      this.Controls.Add(this.chkBFiltPatName);
      this.Controls.Add(this.txtBFiltPatId);
      this.Controls.Add(this.chkBFiltPatId);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.dtPickerTo);
      this.Controls.Add(this.dtPickerFrom);
      this.Controls.Add(this.chkBFiltDate);
      this.Controls.Add(this.chkBIgnoreError);
      this.Controls.Add(this.chkBStUid);
      this.Controls.Add(this.chkBInsUidDup);
      this.Controls.Add(this.btnPause);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.txtBMsg);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.btnStart);
      this.Controls.Add(this.btnOpenDir);
      this.Controls.Add(this.btnRefDir);
      this.Controls.Add(this.txtBDir);
      this.Controls.Add(this.label1);
      this.Font = null;
      this.Icon = null;
      this.Name = "FormMain";
      this.Load += new System.EventHandler(this.FormMain_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
      this.Resize += new System.EventHandler(this.FormMain_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion Windows フォーム デザイナで生成されたコード

    #endregion


    #region controls
    /////////////////////

    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Base folder text. checkBaseDir and the folder dialog read it, and FormMain_Load fills it
    /// from settings.
    /// </summary>
    private System.Windows.Forms.TextBox txtBDir;
    private System.Windows.Forms.Button btnRefDir;
    private System.Windows.Forms.Button btnOpenDir;
    private System.Windows.Forms.Button btnStart;
    /// <summary>
    /// updateList rebuilds this grid on each call, columns included.
    /// </summary>
    private System.Windows.Forms.DataGridView dataGridView1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtBMsg;
    /// <summary>
    /// Ticks every 10 ms while enabled, and each tick processes at most one file.
    /// </summary>
    private System.Windows.Forms.Timer timerMain;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button btnPause;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.CheckBox chkBInsUidDup;
    private System.Windows.Forms.CheckBox chkBStUid;
    private System.Windows.Forms.CheckBox chkBIgnoreError;
    private System.Windows.Forms.CheckBox chkBFiltDate;
    private System.Windows.Forms.DateTimePicker dtPickerFrom;
    private System.Windows.Forms.DateTimePicker dtPickerTo;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.CheckBox chkBFiltPatId;
    private System.Windows.Forms.TextBox txtBFiltPatId;
    private System.Windows.Forms.CheckBox chkBFiltMod;
    private System.Windows.Forms.TextBox txtBFiltMod;
    private System.Windows.Forms.Button btnUpdate;
    private System.Windows.Forms.CheckBox chkBFiltDateInv;
    private System.Windows.Forms.CheckBox chkBFiltPatIdInv;
    private System.Windows.Forms.CheckBox chkBFiltModInv;
    /// <summary>
    /// Filled by updatePBarScan during a scan and set to Maximum when the scan ends.
    /// </summary>
    private System.Windows.Forms.ProgressBar pBarScan;
    private System.Windows.Forms.CheckBox chkBFiltPatName;
    private System.Windows.Forms.TextBox txtBFiltPatName;
    private System.Windows.Forms.CheckBox chkBFiltPatNameInv;
    private System.Windows.Forms.Label label4;
    /// <summary>
    /// Count of files added to a study, updated by processFile.
    /// </summary>
    private System.Windows.Forms.TextBox txtBFileCount;
    private System.Windows.Forms.ComboBox cmBLang;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Button btnAbout;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox txtBFont;
    private System.Windows.Forms.Button btnFont;
    /// <summary>
    /// Number of grid rows shown by the last updateList.
    /// </summary>
    private System.Windows.Forms.TextBox txtBCount;
    private System.Windows.Forms.Label label11;

    /////////////////////
    #endregion
  }
}
