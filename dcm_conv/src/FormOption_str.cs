/*
 * Same lazily built, culture-overridable lookup as the other string classes, over the resource
 * "dcm_conv.FormOption-str", with a single key.
 */
namespace dcm_conv {
    /// <summary>
    ///   dcm_conv.FormOption-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormOption_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("dcm_conv.FormOption-str", typeof(FormOption_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Returns null if this key is absent, and uses the UI culture unless Culture is set.
        /// </summary>
        internal static string FormOption_FormClosing_discard { get { return ResourceManager.GetString("FormOption_FormClosing_discard", Culture); } }
    }
}
