/*
 * Exposes the counter's localized strings as static properties that look each key up through one
 * shared ResourceManager. The manager is created on first use and then reused. Every property read
 * goes back to it with the current Culture, so a change of Culture shows on the next read. The
 * About box takes its title and text from _COUNTER_NAME here.
 */
namespace dcm_counter {
    /// <summary>
    ///   dcm_counter.FormMain-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormMain_str {
        
        /// <summary>
        /// Backing field for ResourceManager; it stays null until the first string is read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation: the first access of any string builds the manager, and later
                // accesses reuse it.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name, and the lookup uses
                    // this class's assembly; if they do not match, GetString throws
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_counter.FormMain-str", typeof(FormMain_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Left null, GetString uses the thread's CurrentUICulture; when set, it forces that
        /// culture for every string read afterwards.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Each property passes its own name as the key, so renaming a property without its
        /// resource key, or the reverse, makes that read return null.
        /// </summary>
        internal static string _COUNTER_NAME { get { return ResourceManager.GetString("_COUNTER_NAME", Culture); } }
        
        internal static string _PROG_ERR { get { return ResourceManager.GetString("_PROG_ERR", Culture); } }
        
        internal static string _EX_MSG { get { return ResourceManager.GetString("_EX_MSG", Culture); } }
        
        /// <summary>
        /// _FILE, _FILE1 and _FILE2 are separate keys; each is looked up on its own and no property
        /// here combines them.
        /// </summary>
        internal static string _FILE { get { return ResourceManager.GetString("_FILE", Culture); } }
        
        internal static string _FILE1 { get { return ResourceManager.GetString("_FILE1", Culture); } }
        
        internal static string _FILE2 { get { return ResourceManager.GetString("_FILE2", Culture); } }
        
        /// <summary>
        /// Button captions are fetched again on every access, so a caption assigned after a Culture
        /// change comes from the new culture's resources.
        /// </summary>
        internal static string _BTN_START { get { return ResourceManager.GetString("_BTN_START", Culture); } }
        
        internal static string _BTN_STOP { get { return ResourceManager.GetString("_BTN_STOP", Culture); } }
        
        internal static string _BTN_PAUSE { get { return ResourceManager.GetString("_BTN_PAUSE", Culture); } }
        
        internal static string _BTN_RESUME { get { return ResourceManager.GetString("_BTN_RESUME", Culture); } }
        
        internal static string findOneFile_finished { get { return ResourceManager.GetString("findOneFile_finished", Culture); } }
        
        internal static string findOneFile_failed { get { return ResourceManager.GetString("findOneFile_failed", Culture); } }
        
        internal static string findOneFile_error { get { return ResourceManager.GetString("findOneFile_error", Culture); } }
        
        internal static string processFile_processing { get { return ResourceManager.GetString("processFile_processing", Culture); } }
        
        internal static string processFile_noInsUid { get { return ResourceManager.GetString("processFile_noInsUid", Culture); } }
        
        internal static string processFile_sameUid { get { return ResourceManager.GetString("processFile_sameUid", Culture); } }
        
        internal static string processFile_noStudyUid { get { return ResourceManager.GetString("processFile_noStudyUid", Culture); } }
        
        /// <summary>
        /// The updateList_ keys, like the other prefixed groups, are plain lookups; the prefix only
        /// groups the names and does not change how a value is found.
        /// </summary>
        internal static string updateList_prepairing { get { return ResourceManager.GetString("updateList_prepairing", Culture); } }
        
        internal static string updateList_empty { get { return ResourceManager.GetString("updateList_empty", Culture); } }
        
        internal static string updateList_colPatName { get { return ResourceManager.GetString("updateList_colPatName", Culture); } }
        
        internal static string updateList_colPatId { get { return ResourceManager.GetString("updateList_colPatId", Culture); } }
        
        internal static string updateList_colMod { get { return ResourceManager.GetString("updateList_colMod", Culture); } }
        
        internal static string updateList_colSlice { get { return ResourceManager.GetString("updateList_colSlice", Culture); } }
        
        internal static string updateList_colStDate { get { return ResourceManager.GetString("updateList_colStDate", Culture); } }
        
        internal static string updateList_colStTime { get { return ResourceManager.GetString("updateList_colStTime", Culture); } }
        
        internal static string updateList_patNameNotFound { get { return ResourceManager.GetString("updateList_patNameNotFound", Culture); } }
        
        internal static string updateList_patIdNotFound { get { return ResourceManager.GetString("updateList_patIdNotFound", Culture); } }
        
        internal static string updateList_modalityNotFound { get { return ResourceManager.GetString("updateList_modalityNotFound", Culture); } }
        
        internal static string updateList_updated { get { return ResourceManager.GetString("updateList_updated", Culture); } }
        
        internal static string updateFont_pt { get { return ResourceManager.GetString("updateFont_pt", Culture); } }
        
        internal static string updateFont_bold { get { return ResourceManager.GetString("updateFont_bold", Culture); } }
        
        internal static string updateFont_italic { get { return ResourceManager.GetString("updateFont_italic", Culture); } }
        
        internal static string updateFont_underline { get { return ResourceManager.GetString("updateFont_underline", Culture); } }
        
        internal static string updateFont_strikeout { get { return ResourceManager.GetString("updateFont_strikeout", Culture); } }
        
        internal static string btnOpenDir_Click_notSet { get { return ResourceManager.GetString("btnOpenDir_Click_notSet", Culture); } }
        
        internal static string btnOpenDir_Click_notExist { get { return ResourceManager.GetString("btnOpenDir_Click_notExist", Culture); } }
        
        internal static string btnRefDir_Click_description { get { return ResourceManager.GetString("btnRefDir_Click_description", Culture); } }
        
        /// <summary>
        /// As with every entry, no value is cached in this class, so each read costs one resource
        /// lookup.
        /// </summary>
        internal static string cmBLang_SelectedIndexChanged_Msg { get { return ResourceManager.GetString("cmBLang_SelectedIndexChanged_Msg", Culture); } }
        
        /// <summary>
        /// Adding a string means adding both a resource key and a property of the same name in this
        /// pattern.
        /// </summary>
        internal static string timerMain_Tick_askRetryAbortCancel { get { return ResourceManager.GetString("timerMain_Tick_askRetryAbortCancel", Culture); } }
    }
}
