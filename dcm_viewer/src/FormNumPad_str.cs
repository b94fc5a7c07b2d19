/*
 * Looks up the localized strings of the FormNumPad-str resource by key through a ResourceManager
 * created on first use.
 */
namespace dcm_viewer {
    /// <summary>
    ///   dcm_viewer.FormNumPad-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormNumPad_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first access and reused for every later lookup.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("dcm_viewer.FormNumPad-str", typeof(FormNumPad_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// When left null, lookups use the current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Read on each access; GetString returns null if the key is missing from the resources.
        /// </summary>
        internal static string FormClosing_discard { get { return ResourceManager.GetString("FormClosing_discard", Culture); } }
    }
}
