/*
 * Exposes the main form's localisable strings as static properties. Each property looks up one key
 * in the tbl_maker.FormMain-str resources of this assembly. One ResourceManager is created on
 * first use and then reused. No string is cached, so every read is a fresh lookup that uses
 * whatever Culture holds at that moment. When Culture is null, the manager uses the current UI
 * culture.
 */
namespace tbl_maker {
    /// <summary>
    ///   tbl_maker.FormMain-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormMain_str {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Every string property goes through this getter, so the first read of any of them
                // creates the manager.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("tbl_maker.FormMain-str", typeof(FormMain_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Null by default. Assigning a culture makes every later property read use its resources,
        /// and ResourceManager falls back to parent and neutral resources for keys that culture
        /// lacks.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// AboutBoxTableMaker reads this for its title and first label line; GetString gives null
        /// if the key is absent from the resources.
        /// </summary>
        internal static string _APP_NAME { get { return ResourceManager.GetString("_APP_NAME", Culture); } }
        
        internal static string _FILE { get { return ResourceManager.GetString("_FILE", Culture); } }
        
        /// <summary>
        /// The filter strings are looked up again on each read, so a dialog filter built from them
        /// follows the Culture in force when it is built.
        /// </summary>
        internal static string _FILTER_FLIST_TBMFL { get { return ResourceManager.GetString("_FILTER_FLIST_TBMFL", Culture); } }
        
        internal static string _FILTER_FLIST_TEXT { get { return ResourceManager.GetString("_FILTER_FLIST_TEXT", Culture); } }
        
        internal static string _FILTER_FLIST_ALL { get { return ResourceManager.GetString("_FILTER_FLIST_ALL", Culture); } }
        
        internal static string _FILTER_TLIST_TBMTL { get { return ResourceManager.GetString("_FILTER_TLIST_TBMTL", Culture); } }
        
        internal static string _FILTER_TLIST_TXT { get { return ResourceManager.GetString("_FILTER_TLIST_TXT", Culture); } }
        
        internal static string _FILTER_TLIST_ALL { get { return ResourceManager.GetString("_FILTER_TLIST_ALL", Culture); } }
        
        internal static string _FILTER_TABLE_TXT { get { return ResourceManager.GetString("_FILTER_TABLE_TXT", Culture); } }
        
        internal static string _FILTER_TABLE_CSV { get { return ResourceManager.GetString("_FILTER_TABLE_CSV", Culture); } }
        
        internal static string _SEL_LINE { get { return ResourceManager.GetString("_SEL_LINE", Culture); } }
        
        internal static string _INPUT_TXTB_16 { get { return ResourceManager.GetString("_INPUT_TXTB_16", Culture); } }
        
        internal static string btnAllFDel_Click_Ask { get { return ResourceManager.GetString("btnAllFDel_Click_Ask", Culture); } }
        
        internal static string btnAllTDel_Click_Ask { get { return ResourceManager.GetString("btnAllTDel_Click_Ask", Culture); } }
        
        internal static string btnShowHeader_Click_SelFile { get { return ResourceManager.GetString("btnShowHeader_Click_SelFile", Culture); } }
        
        internal static string btnShowHeader_Click_NotExist { get { return ResourceManager.GetString("btnShowHeader_Click_NotExist", Culture); } }
        
        internal static string btnShowHeader_Click_NonDicom { get { return ResourceManager.GetString("btnShowHeader_Click_NonDicom", Culture); } }
        
        internal static string btnShowHeader_Click_Failed { get { return ResourceManager.GetString("btnShowHeader_Click_Failed", Culture); } }
        
        internal static string btnTagAdd_Click_SelGrp { get { return ResourceManager.GetString("btnTagAdd_Click_SelGrp", Culture); } }
        
        internal static string btnTagAdd_Click_SelTag { get { return ResourceManager.GetString("btnTagAdd_Click_SelTag", Culture); } }
        
        internal static string btnTagAdd_Click_Input16 { get { return ResourceManager.GetString("btnTagAdd_Click_Input16", Culture); } }
        
        internal static string cmBLang_SelectedIndexChanged_Msg { get { return ResourceManager.GetString("cmBLang_SelectedIndexChanged_Msg", Culture); } }
    }
}
