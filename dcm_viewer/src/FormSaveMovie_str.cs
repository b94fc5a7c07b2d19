/*
 * Looks up the saveMovie_failed and saveMovie_successfully strings of the FormSaveMovie-str
 * resource through a ResourceManager created on first use.
 */
namespace dcm_viewer {
    /// <summary>
    ///   dcm_viewer.FormSaveMovie-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormSaveMovie_str {
        
        /// <summary>
        /// Null until the first lookup, then shared by both properties.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Reads the embedded resource dcm_viewer.FormSaveMovie-str from this class's
                    // assembly.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_viewer.FormSaveMovie-str", typeof(FormSaveMovie_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Null means the current UI culture is used.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Returns null if the key is missing.
        /// </summary>
        internal static string saveMovie_failed { get { return ResourceManager.GetString("saveMovie_failed", Culture); } }
        
        internal static string saveMovie_successfully { get { return ResourceManager.GetString("saveMovie_successfully", Culture); } }
    }
}
