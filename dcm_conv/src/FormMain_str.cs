/*
 * Supplies the main form's localized text: each static property looks up the string resource whose
 * key matches its own name in the manifest resource "dcm_conv.FormMain-str" embedded in this
 * assembly. ResourceManager builds the manager on first access and keeps it, and every lookup
 * passes the optional Culture override, so callers never open the resource files themselves. No
 * string is cached. Each read repeats the lookup and reflects the culture in effect at that
 * moment.
 */
namespace dcm_conv {
    /// <summary>
    ///   dcm_conv.FormMain-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormMain_str {
        
        /// <summary>
        /// Cache for the manager; stays null until ResourceManager is first read and is never reset
        /// afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on first read and kept, so every later read returns this
                // same instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's manifest name, hyphen
                    // included, and the assembly is taken from this class. If the .resx is renamed
                    // or moved to another namespace, the lookups throw
                    // MissingManifestResourceException instead of returning text.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_conv.FormMain-str", typeof(FormMain_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Null by default, in which case GetString uses the thread's current UI culture. Setting
        /// it makes every property of this class use that culture until it is set back.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Each accessor passes its key and Culture to GetString. A key absent from the resources
        /// yields null rather than an exception, so a mistyped key shows up only as a null string
        /// at the caller.
        /// </summary>
        internal static string _CONV_NAME { get { return ResourceManager.GetString("_CONV_NAME", Culture); } }
        
        internal static string _CONV_MANUAL { get { return ResourceManager.GetString("_CONV_MANUAL", Culture); } }
        
        internal static string _PROG_ERR { get { return ResourceManager.GetString("_PROG_ERR", Culture); } }
        
        internal static string _EX_MSG { get { return ResourceManager.GetString("_EX_MSG", Culture); } }
        
        internal static string _FILE { get { return ResourceManager.GetString("_FILE", Culture); } }
        
        internal static string _FILE1 { get { return ResourceManager.GetString("_FILE1", Culture); } }
        
        internal static string _FILE2 { get { return ResourceManager.GetString("_FILE2", Culture); } }
        
        internal static string _LINE { get { return ResourceManager.GetString("_LINE", Culture); } }
        
        internal static string _TAG_DATA { get { return ResourceManager.GetString("_TAG_DATA", Culture); } }
        
        internal static string _ERR_BEGIN { get { return ResourceManager.GetString("_ERR_BEGIN", Culture); } }
        
        internal static string _ERR_END { get { return ResourceManager.GetString("_ERR_END", Culture); } }
        
        /// <summary>
        /// The key literal, not the property name, selects the entry. Renaming a property keeps its
        /// text, while changing the literal detaches it.
        /// </summary>
        internal static string _FILTER_DCMCI { get { return ResourceManager.GetString("_FILTER_DCMCI", Culture); } }
        
        internal static string _FILTER_DCMCC { get { return ResourceManager.GetString("_FILTER_DCMCC", Culture); } }
        
        internal static string _FILTER_ALL { get { return ResourceManager.GetString("_FILTER_ALL", Culture); } }
        
        internal static string _NotAllowed { get { return ResourceManager.GetString("_NotAllowed", Culture); } }
        
        internal static string _NotBelow { get { return ResourceManager.GetString("_NotBelow", Culture); } }
        
        /// <summary>
        /// From here the keys take the form name_Suffix. The literal is the exact .resx key, case
        /// included, because lookups are case-sensitive by default.
        /// </summary>
        internal static string FormMdi_DragDrop_Failed { get { return ResourceManager.GetString("FormMdi_DragDrop_Failed", Culture); } }
        
        internal static string loadDcm_Empy { get { return ResourceManager.GetString("loadDcm_Empy", Culture); } }
        
        internal static string loadDcm_LoadDcmFailed { get { return ResourceManager.GetString("loadDcm_LoadDcmFailed", Culture); } }
        
        internal static string changeCurFile_Error { get { return ResourceManager.GetString("changeCurFile_Error", Culture); } }
        
        internal static string btnInputDir_Click_ClearAsk { get { return ResourceManager.GetString("btnInputDir_Click_ClearAsk", Culture); } }
        
        internal static string btnInputDir_Click_Desc { get { return ResourceManager.GetString("btnInputDir_Click_Desc", Culture); } }
        
        internal static string btnAddDir_Click_AddFilesAsk { get { return ResourceManager.GetString("btnAddDir_Click_AddFilesAsk", Culture); } }
        
        internal static string btnDelAll_Click_Ask { get { return ResourceManager.GetString("btnDelAll_Click_Ask", Culture); } }
        
        internal static string btnShowHeader_Click_Failed { get { return ResourceManager.GetString("btnShowHeader_Click_Failed", Culture); } }
        
        internal static string convCopyDcm_NoDcmCopyError { get { return ResourceManager.GetString("convCopyDcm_NoDcmCopyError", Culture); } }
        
        internal static string convCopyDcm_DateError { get { return ResourceManager.GetString("convCopyDcm_DateError", Culture); } }
        
        internal static string convCopyDcm_SrcReadFailed { get { return ResourceManager.GetString("convCopyDcm_SrcReadFailed", Culture); } }
        
        internal static string convCopyDcm_invEndianFailed { get { return ResourceManager.GetString("convCopyDcm_invEndianFailed", Culture); } }
        
        internal static string convCopyDcm_ConvDcmImgFailed { get { return ResourceManager.GetString("convCopyDcm_ConvDcmImgFailed", Culture); } }
        
        internal static string convCopyDcm_ScriptFailed { get { return ResourceManager.GetString("convCopyDcm_ScriptFailed", Culture); } }
        
        internal static string convCopyDcm_delePrivateFailed { get { return ResourceManager.GetString("convCopyDcm_delePrivateFailed", Culture); } }
        
        internal static string convCopyDcm_writeDataFailed { get { return ResourceManager.GetString("convCopyDcm_writeDataFailed", Culture); } }
        
        /// <summary>
        /// Two separate keys back the first and the repeated overwrite question; this class never
        /// chooses between them.
        /// </summary>
        internal static string convCopyDcm_ConfirmOverwrite { get { return ResourceManager.GetString("convCopyDcm_ConfirmOverwrite", Culture); } }
        
        internal static string convCopyDcm_ConfirmOverwriteAgain { get { return ResourceManager.GetString("convCopyDcm_ConfirmOverwriteAgain", Culture); } }
        
        internal static string convCopyDcm_ConvImgFailed { get { return ResourceManager.GetString("convCopyDcm_ConvImgFailed", Culture); } }
        
        internal static string convCopyDcm_SaveDcmFailed { get { return ResourceManager.GetString("convCopyDcm_SaveDcmFailed", Culture); } }
        
        internal static string convCopyDcm_SaveDcmError { get { return ResourceManager.GetString("convCopyDcm_SaveDcmError", Culture); } }
        
        internal static string updateIDir_NotFound { get { return ResourceManager.GetString("updateIDir_NotFound", Culture); } }
        
        internal static string addFile_NotInIDir { get { return ResourceManager.GetString("addFile_NotInIDir", Culture); } }
        
        internal static string commander_NotFound { get { return ResourceManager.GetString("commander_NotFound", Culture); } }
        
        internal static string checkListSelected_None { get { return ResourceManager.GetString("checkListSelected_None", Culture); } }
        
        internal static string checkListNotEmpty_Empty { get { return ResourceManager.GetString("checkListNotEmpty_Empty", Culture); } }
        
        internal static string checkDcmFileForm_None { get { return ResourceManager.GetString("checkDcmFileForm_None", Culture); } }
        
        internal static string loadIFile_Invalid { get { return ResourceManager.GetString("loadIFile_Invalid", Culture); } }
        
        internal static string loadCFile_Invalid { get { return ResourceManager.GetString("loadCFile_Invalid", Culture); } }
        
        internal static string loadCFile_Errors { get { return ResourceManager.GetString("loadCFile_Errors", Culture); } }
        
        internal static string updateOptFile_Invalid { get { return ResourceManager.GetString("updateOptFile_Invalid", Culture); } }
        
        internal static string updateOptFile_NotFound { get { return ResourceManager.GetString("updateOptFile_NotFound", Culture); } }
        
        internal static string updateMask_Invalid { get { return ResourceManager.GetString("updateMask_Invalid", Culture); } }
        
        internal static string btnRun_Click_NoODir { get { return ResourceManager.GetString("btnRun_Click_NoODir", Culture); } }
        
        internal static string btnRun_Click_PathCmd { get { return ResourceManager.GetString("btnRun_Click_PathCmd", Culture); } }
        
        internal static string btnRun_Click_NoLog { get { return ResourceManager.GetString("btnRun_Click_NoLog", Culture); } }
        
        internal static string btnRun_Click_Done { get { return ResourceManager.GetString("btnRun_Click_Done", Culture); } }
        
        /// <summary>
        /// Last accessor. The text is returned unformatted, so any substitution into it is left to
        /// the code that reads it.
        /// </summary>
        internal static string btnRun_Click_Aborted { get { return ResourceManager.GetString("btnRun_Click_Aborted", Culture); } }
    }
}
