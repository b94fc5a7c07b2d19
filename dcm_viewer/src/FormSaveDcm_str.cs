/*
 * Looks up three localized strings of the FormSaveDcm-str resource by key through a
 * ResourceManager created on first use.
 */
namespace dcm_viewer {
    /// <summary>
    ///   dcm_viewer.FormSaveDcm-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormSaveDcm_str {
        
        /// <summary>
        /// Shared by all properties; null until the first lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource, otherwise GetString throws
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_viewer.FormSaveDcm-str", typeof(FormSaveDcm_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Null means the current UI culture is used.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Each property fetches its string anew on every access, so a change to Culture takes
        /// effect on the next read.
        /// </summary>
        internal static string FormSaveDcm_FormClosing_ODirNotInput { get { return ResourceManager.GetString("FormSaveDcm_FormClosing_ODirNotInput", Culture); } }
        
        internal static string FormSaveDcm_FormClosing_ODirNotExist { get { return ResourceManager.GetString("FormSaveDcm_FormClosing_ODirNotExist", Culture); } }
        
        internal static string btnDirRef_Click_Desc { get { return ResourceManager.GetString("btnDirRef_Click_Desc", Culture); } }
    }
}
