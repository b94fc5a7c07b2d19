/*
 * Looks up two localized strings of the FormSaveImgs-str resource by key through a ResourceManager
 * created on first use.
 */
namespace dcm_viewer {
    /// <summary>
    ///   dcm_viewer.FormSaveImgs-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormSaveImgs_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Created once; the check avoids building a new manager for every string.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_viewer.FormSaveImgs-str", typeof(FormSaveImgs_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Left null, lookups follow the current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Read on each access; returns null if the key is absent.
        /// </summary>
        internal static string btnDirRef_Click_Desc { get { return ResourceManager.GetString("btnDirRef_Click_Desc", Culture); } }
        
        internal static string saveImgs_successfully { get { return ResourceManager.GetString("saveImgs_successfully", Culture); } }
    }
}
