/*
 * Gives typed access to three strings in the misc.Share-str resources. The ResourceManager is
 * created on first use and reused afterwards, and a null Culture leaves the lookup to the current
 * UI culture.
 */
namespace misc {
    /// <summary>
    ///   misc.Share-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class Share_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("misc.Share-str", typeof(Share_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// GetString returns null when the name is missing from the resources.
        /// </summary>
        internal static string _PROG_ERR { get { return ResourceManager.GetString("_PROG_ERR", Culture); } }
        
        internal static string _EX_MSG { get { return ResourceManager.GetString("_EX_MSG", Culture); } }
        
        internal static string _ERROR { get { return ResourceManager.GetString("_ERROR", Culture); } }
    }
}
