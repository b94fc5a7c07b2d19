namespace dcm_viewer {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FormMdi_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FormMdi_str() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dcm_viewer.FormMdi-str", typeof(FormMdi_str).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _COMMAND {
            get {
                return ResourceManager.GetString("_COMMAND", resourceCulture);
            }
        }
        
        internal static string _COMMAND_INTERPRET_FAILED {
            get {
                return ResourceManager.GetString("_COMMAND_INTERPRET_FAILED", resourceCulture);
            }
        }
        
        internal static string _COMMAND_RUN_FAILED {
            get {
                return ResourceManager.GetString("_COMMAND_RUN_FAILED", resourceCulture);
            }
        }
        
        internal static string _DIR {
            get {
                return ResourceManager.GetString("_DIR", resourceCulture);
            }
        }
        
        internal static string _DIR_MOVE_FAILED {
            get {
                return ResourceManager.GetString("_DIR_MOVE_FAILED", resourceCulture);
            }
        }
        
        internal static string _DIR_MOVE_FROM {
            get {
                return ResourceManager.GetString("_DIR_MOVE_FROM", resourceCulture);
            }
        }
        
        internal static string _DIR_MOVE_TO {
            get {
                return ResourceManager.GetString("_DIR_MOVE_TO", resourceCulture);
            }
        }
        
        internal static string _DIR_NOT_EXIST {
            get {
                return ResourceManager.GetString("_DIR_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string _ERROR {
            get {
                return ResourceManager.GetString("_ERROR", resourceCulture);
            }
        }
        
        internal static string _EX_MSG {
            get {
                return ResourceManager.GetString("_EX_MSG", resourceCulture);
            }
        }
        
        internal static string _FILE {
            get {
                return ResourceManager.GetString("_FILE", resourceCulture);
            }
        }
        
        internal static string _FILE_CLOSE_FAILED {
            get {
                return ResourceManager.GetString("_FILE_CLOSE_FAILED", resourceCulture);
            }
        }
        
        internal static string _FILE_NOT_EXIST {
            get {
                return ResourceManager.GetString("_FILE_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string _FILE_OPEN_FOR_READ_FAILED {
            get {
                return ResourceManager.GetString("_FILE_OPEN_FOR_READ_FAILED", resourceCulture);
            }
        }
        
        internal static string _FILE_OPEN_FOR_WRITE_FAILED {
            get {
                return ResourceManager.GetString("_FILE_OPEN_FOR_WRITE_FAILED", resourceCulture);
            }
        }
        
        internal static string _FILE_READ_FAILED {
            get {
                return ResourceManager.GetString("_FILE_READ_FAILED", resourceCulture);
            }
        }
        
        internal static string _FILE_WRITE_FAILED {
            get {
                return ResourceManager.GetString("_FILE_WRITE_FAILED", resourceCulture);
            }
        }
        
        internal static string _FILTER_ALL {
            get {
                return ResourceManager.GetString("_FILTER_ALL", resourceCulture);
            }
        }
        
        internal static string _FILTER_INI {
            get {
                return ResourceManager.GetString("_FILTER_INI", resourceCulture);
            }
        }
        
        internal static string _LINE_2 {
            get {
                return ResourceManager.GetString("_LINE_2", resourceCulture);
            }
        }
        
        internal static string _MENU_LDRAG {
            get {
                return ResourceManager.GetString("_MENU_LDRAG", resourceCulture);
            }
        }
        
        internal static string _PATH {
            get {
                return ResourceManager.GetString("_PATH", resourceCulture);
            }
        }
        
        internal static string _PATH_NOT_EXIST {
            get {
                return ResourceManager.GetString("_PATH_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string _PROG_ERR {
            get {
                return ResourceManager.GetString("_PROG_ERR", resourceCulture);
            }
        }
        
        internal static string _VIEWER_NAME {
            get {
                return ResourceManager.GetString("_VIEWER_NAME", resourceCulture);
            }
        }
        
        internal static string _WND {
            get {
                return ResourceManager.GetString("_WND", resourceCulture);
            }
        }
        
        internal static string _WND_TITLE {
            get {
                return ResourceManager.GetString("_WND_TITLE", resourceCulture);
            }
        }
        
        internal static string checkAtOnce_AllWnd {
            get {
                return ResourceManager.GetString("checkAtOnce_AllWnd", resourceCulture);
            }
        }
        
        internal static string checkAtOnce_NoWnd {
            get {
                return ResourceManager.GetString("checkAtOnce_NoWnd", resourceCulture);
            }
        }
        
        internal static string commander_AlreadyPlay {
            get {
                return ResourceManager.GetString("commander_AlreadyPlay", resourceCulture);
            }
        }
        
        internal static string FormMdi_DragDrop_Failed {
            get {
                return ResourceManager.GetString("FormMdi_DragDrop_Failed", resourceCulture);
            }
        }
        
        internal static string FormMdi_FormClosing_MsgDirDeleFailed {
            get {
                return ResourceManager.GetString("FormMdi_FormClosing_MsgDirDeleFailed", resourceCulture);
            }
        }
        
        internal static string FormMdi_FormClosing_TmpDirDeleFailed {
            get {
                return ResourceManager.GetString("FormMdi_FormClosing_TmpDirDeleFailed", resourceCulture);
            }
        }
        
        internal static string log_Failed {
            get {
                return ResourceManager.GetString("log_Failed", resourceCulture);
            }
        }
        
        internal static string m_timer_Tick_TitleWithCurMemory {
            get {
                return ResourceManager.GetString("m_timer_Tick_TitleWithCurMemory", resourceCulture);
            }
        }
        
        internal static string m_timer_Tick_TitleWithCurTime {
            get {
                return ResourceManager.GetString("m_timer_Tick_TitleWithCurTime", resourceCulture);
            }
        }
        
        internal static string Menu_InternalErr {
            get {
                return ResourceManager.GetString("Menu_InternalErr", resourceCulture);
            }
        }
        
        internal static string Menu_Invalid {
            get {
                return ResourceManager.GetString("Menu_Invalid", resourceCulture);
            }
        }
        
        internal static string menuIniLangDefault_Click_NextStart {
            get {
                return ResourceManager.GetString("menuIniLangDefault_Click_NextStart", resourceCulture);
            }
        }
        
        internal static string menuIniLogPlayDirDlg_Click_Description {
            get {
                return ResourceManager.GetString("menuIniLogPlayDirDlg_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniLogRecDirDlg_Click_Description {
            get {
                return ResourceManager.GetString("menuIniLogRecDirDlg_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniPrev_Click_ask {
            get {
                return ResourceManager.GetString("menuIniPrev_Click_ask", resourceCulture);
            }
        }
        
        internal static string menuIniPrev_Click_restart {
            get {
                return ResourceManager.GetString("menuIniPrev_Click_restart", resourceCulture);
            }
        }
        
        internal static string menuIniReadDcmFileDesig_Click_AskDir {
            get {
                return ResourceManager.GetString("menuIniReadDcmFileDesig_Click_AskDir", resourceCulture);
            }
        }
        
        internal static string menuIniReadDcmFileDlg_Click_Description {
            get {
                return ResourceManager.GetString("menuIniReadDcmFileDlg_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniReadStudyDirDesig_Click_AskDir {
            get {
                return ResourceManager.GetString("menuIniReadStudyDirDesig_Click_AskDir", resourceCulture);
            }
        }
        
        internal static string menuIniReadStudyDirDlg_Click_Description {
            get {
                return ResourceManager.GetString("menuIniReadStudyDirDlg_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniViewCacheFolder_Click_CreateFailed {
            get {
                return ResourceManager.GetString("menuIniViewCacheFolder_Click_CreateFailed", resourceCulture);
            }
        }
        
        internal static string menuIniViewCacheFolder_Click_DeleteFailed {
            get {
                return ResourceManager.GetString("menuIniViewCacheFolder_Click_DeleteFailed", resourceCulture);
            }
        }
        
        internal static string menuIniViewCacheFolder_Click_Description {
            get {
                return ResourceManager.GetString("menuIniViewCacheFolder_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniViewCacheFolder_Click_MoveFailed {
            get {
                return ResourceManager.GetString("menuIniViewCacheFolder_Click_MoveFailed", resourceCulture);
            }
        }
        
        internal static string menuIniViewCacheMemory_Click_AskMemory {
            get {
                return ResourceManager.GetString("menuIniViewCacheMemory_Click_AskMemory", resourceCulture);
            }
        }
        
        internal static string menuIniViewClutDirChange_Click_DirCopyAsk {
            get {
                return ResourceManager.GetString("menuIniViewClutDirChange_Click_DirCopyAsk", resourceCulture);
            }
        }
        
        internal static string menuIniViewClutEdit_Click_Msg {
            get {
                return ResourceManager.GetString("menuIniViewClutEdit_Click_Msg", resourceCulture);
            }
        }
        
        internal static string menuIniViewCombi_Click_DirCopyAsk {
            get {
                return ResourceManager.GetString("menuIniViewCombi_Click_DirCopyAsk", resourceCulture);
            }
        }
        
        internal static string menuIniViewCombiEdit_Click_Msg {
            get {
                return ResourceManager.GetString("menuIniViewCombiEdit_Click_Msg", resourceCulture);
            }
        }
        
        internal static string menuIniViewDx_Click_Dx32BitOnly {
            get {
                return ResourceManager.GetString("menuIniViewDx_Click_Dx32BitOnly", resourceCulture);
            }
        }
        
        internal static string menuIniViewDx_Click_Next {
            get {
                return ResourceManager.GetString("menuIniViewDx_Click_Next", resourceCulture);
            }
        }
        
        internal static string menuIniViewFusionClutEdit_Click_Msg {
            get {
                return ResourceManager.GetString("menuIniViewFusionClutEdit_Click_Msg", resourceCulture);
            }
        }
        
        internal static string menuIniViewGammaDirDlg_Click_DirCopyAsk {
            get {
                return ResourceManager.GetString("menuIniViewGammaDirDlg_Click_DirCopyAsk", resourceCulture);
            }
        }
        
        internal static string menuIniViewSaveDesig_Click_AskDir {
            get {
                return ResourceManager.GetString("menuIniViewSaveDesig_Click_AskDir", resourceCulture);
            }
        }
        
        internal static string menuIniViewSaveDlg_Click_Description {
            get {
                return ResourceManager.GetString("menuIniViewSaveDlg_Click_Description", resourceCulture);
            }
        }
        
        internal static string menuIniViewWlww_DefaultWlww {
            get {
                return ResourceManager.GetString("menuIniViewWlww_DefaultWlww", resourceCulture);
            }
        }
        
        internal static string menuIniViewWlwwDirChange_Click_DirCopyAsk {
            get {
                return ResourceManager.GetString("menuIniViewWlwwDirChange_Click_DirCopyAsk", resourceCulture);
            }
        }
        
        internal static string menuLogCapture_Click_NoWnd {
            get {
                return ResourceManager.GetString("menuLogCapture_Click_NoWnd", resourceCulture);
            }
        }
        
        internal static string menuLogPlayFile_Click_AskStop {
            get {
                return ResourceManager.GetString("menuLogPlayFile_Click_AskStop", resourceCulture);
            }
        }
        
        internal static string menuLogPlayFile_Click_Title {
            get {
                return ResourceManager.GetString("menuLogPlayFile_Click_Title", resourceCulture);
            }
        }
        
        internal static string menuLogRecFile_Click_AskStart {
            get {
                return ResourceManager.GetString("menuLogRecFile_Click_AskStart", resourceCulture);
            }
        }
        
        internal static string menuLogRecFile_Click_Filter {
            get {
                return ResourceManager.GetString("menuLogRecFile_Click_Filter", resourceCulture);
            }
        }
        
        internal static string menuLogRecFile_Click_Title {
            get {
                return ResourceManager.GetString("menuLogRecFile_Click_Title", resourceCulture);
            }
        }
        
        internal static string menuLogRecMemo_Click_AskStartRec {
            get {
                return ResourceManager.GetString("menuLogRecMemo_Click_AskStartRec", resourceCulture);
            }
        }
        
        internal static string menuLogRecMemo_Click_Prompt {
            get {
                return ResourceManager.GetString("menuLogRecMemo_Click_Prompt", resourceCulture);
            }
        }
        
        internal static string menuLogRecMemo_Click_Title {
            get {
                return ResourceManager.GetString("menuLogRecMemo_Click_Title", resourceCulture);
            }
        }
        
        internal static string menuLogRecStatus_Click_LogAllFailed {
            get {
                return ResourceManager.GetString("menuLogRecStatus_Click_LogAllFailed", resourceCulture);
            }
        }
        
        internal static string menuLogRecStatus_Click_LogFinishFailed {
            get {
                return ResourceManager.GetString("menuLogRecStatus_Click_LogFinishFailed", resourceCulture);
            }
        }
        
        internal static string menuLogRecStatus_Click_NoFile {
            get {
                return ResourceManager.GetString("menuLogRecStatus_Click_NoFile", resourceCulture);
            }
        }
        
        internal static string menuLogRecStatus_Click_Start {
            get {
                return ResourceManager.GetString("menuLogRecStatus_Click_Start", resourceCulture);
            }
        }
        
        internal static string menuLogRecStatus_Click_Stop {
            get {
                return ResourceManager.GetString("menuLogRecStatus_Click_Stop", resourceCulture);
            }
        }
        
        internal static string menuReadDcmFile_Click_Title {
            get {
                return ResourceManager.GetString("menuReadDcmFile_Click_Title", resourceCulture);
            }
        }
        
        internal static string menuReadStudyDir_Click {
            get {
                return ResourceManager.GetString("menuReadStudyDir_Click", resourceCulture);
            }
        }
        
        internal static string menuWndBgPict_Click_Invalid {
            get {
                return ResourceManager.GetString("menuWndBgPict_Click_Invalid", resourceCulture);
            }
        }
        
        internal static string openFileFolderList_Error {
            get {
                return ResourceManager.GetString("openFileFolderList_Error", resourceCulture);
            }
        }
        
        internal static string openViewer_AlreadyOpened {
            get {
                return ResourceManager.GetString("openViewer_AlreadyOpened", resourceCulture);
            }
        }
        
        internal static string openViewer_FileError {
            get {
                return ResourceManager.GetString("openViewer_FileError", resourceCulture);
            }
        }
        
        internal static string playOneLine_Finish {
            get {
                return ResourceManager.GetString("playOneLine_Finish", resourceCulture);
            }
        }
        
        internal static string playOneLine_Pause {
            get {
                return ResourceManager.GetString("playOneLine_Pause", resourceCulture);
            }
        }
        
        internal static string playOneLine_PlayTitle {
            get {
                return ResourceManager.GetString("playOneLine_PlayTitle", resourceCulture);
            }
        }
        
        internal static string playPause_Pause {
            get {
                return ResourceManager.GetString("playPause_Pause", resourceCulture);
            }
        }
        
        internal static string playRestart_PrepairFailed {
            get {
                return ResourceManager.GetString("playRestart_PrepairFailed", resourceCulture);
            }
        }
        
        internal static string playRestart_PrepairRead {
            get {
                return ResourceManager.GetString("playRestart_PrepairRead", resourceCulture);
            }
        }
        
        internal static string playRestart_PrepairReadFailed {
            get {
                return ResourceManager.GetString("playRestart_PrepairReadFailed", resourceCulture);
            }
        }
        
        internal static string playRestart_PrepairSucceeded {
            get {
                return ResourceManager.GetString("playRestart_PrepairSucceeded", resourceCulture);
            }
        }
        
        internal static string playStart_AskFile {
            get {
                return ResourceManager.GetString("playStart_AskFile", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairCalc {
            get {
                return ResourceManager.GetString("playStart_PrepairCalc", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairFailed {
            get {
                return ResourceManager.GetString("playStart_PrepairFailed", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairLogFailed {
            get {
                return ResourceManager.GetString("playStart_PrepairLogFailed", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairRead {
            get {
                return ResourceManager.GetString("playStart_PrepairRead", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairReadFailed {
            get {
                return ResourceManager.GetString("playStart_PrepairReadFailed", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairSucceeded {
            get {
                return ResourceManager.GetString("playStart_PrepairSucceeded", resourceCulture);
            }
        }
        
        internal static string playStart_PrepairWaitRead {
            get {
                return ResourceManager.GetString("playStart_PrepairWaitRead", resourceCulture);
            }
        }
        
        internal static string playStop_Stopped {
            get {
                return ResourceManager.GetString("playStop_Stopped", resourceCulture);
            }
        }
        
        internal static string readLogFile_AskStart {
            get {
                return ResourceManager.GetString("readLogFile_AskStart", resourceCulture);
            }
        }
        
        internal static string readLogFile_InterpretFailed {
            get {
                return ResourceManager.GetString("readLogFile_InterpretFailed", resourceCulture);
            }
        }
        
        internal static string runDcmvc_Error {
            get {
                return ResourceManager.GetString("runDcmvc_Error", resourceCulture);
            }
        }
        
        internal static string runDcmvc_NotDcmvc {
            get {
                return ResourceManager.GetString("runDcmvc_NotDcmvc", resourceCulture);
            }
        }
        
        internal static string showGuide_Error {
            get {
                return ResourceManager.GetString("showGuide_Error", resourceCulture);
            }
        }
        
        internal static string showGuide_File {
            get {
                return ResourceManager.GetString("showGuide_File", resourceCulture);
            }
        }
        
        internal static string strNotify {
            get {
                return ResourceManager.GetString("strNotify", resourceCulture);
            }
        }
        
        internal static string updatePlayGui_PauseRestart {
            get {
                return ResourceManager.GetString("updatePlayGui_PauseRestart", resourceCulture);
            }
        }
        
        internal static string updatePlayGui_PauseStop {
            get {
                return ResourceManager.GetString("updatePlayGui_PauseStop", resourceCulture);
            }
        }
        
        internal static string updatePlayGui_PlayStart {
            get {
                return ResourceManager.GetString("updatePlayGui_PlayStart", resourceCulture);
            }
        }
        
        internal static string updatePlayGui_PlayStop {
            get {
                return ResourceManager.GetString("updatePlayGui_PlayStop", resourceCulture);
            }
        }
    }
}
