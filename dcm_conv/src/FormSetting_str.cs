/*
 * Looks up the settings form's text in the manifest resource "dcm_conv.FormSetting-str". The first
 * read of ResourceManager creates and caches the manager. Each property then asks it for the key
 * equal to its own name, in Culture or, when that is null, the current UI culture. No value is
 * cached, so a culture change applies to the next read.
 */
namespace dcm_conv {
    /// <summary>
    ///   dcm_conv.FormSetting-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormSetting_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The hyphenated base name must match the embedded resource exactly; otherwise
                    // every property throws MissingManifestResourceException on lookup.
                    resourceMan = new global::System.Resources.ResourceManager("dcm_conv.FormSetting-str", typeof(FormSetting_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Shared by this class's properties only; each string class has its own static Culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Protection text comes as two opposite pairs, one for the button and one for the label.
        /// This class only returns each text; choosing between them is the caller's job.
        /// </summary>
        internal static string _BTN_SetProtection { get { return ResourceManager.GetString("_BTN_SetProtection", Culture); } }
        
        internal static string _BTN_UnsetProtection { get { return ResourceManager.GetString("_BTN_UnsetProtection", Culture); } }
        
        internal static string _LBL_Protected { get { return ResourceManager.GetString("_LBL_Protected", Culture); } }
        
        internal static string _LBL_UnProtected { get { return ResourceManager.GetString("_LBL_UnProtected", Culture); } }
        
        internal static string enableSetting_Error { get { return ResourceManager.GetString("enableSetting_Error", Culture); } }
        
        internal static string FormSetting_Load_failed { get { return ResourceManager.GetString("FormSetting_Load_failed", Culture); } }
        
        internal static string FormSetting_FormClosing_discarding { get { return ResourceManager.GetString("FormSetting_FormClosing_discarding", Culture); } }
        
        internal static string btnImpPrev_Click_ask { get { return ResourceManager.GetString("btnImpPrev_Click_ask", Culture); } }
        
        internal static string btnImpPrev_Click_restart { get { return ResourceManager.GetString("btnImpPrev_Click_restart", Culture); } }
        
        internal static string btnPass_Click_wrong { get { return ResourceManager.GetString("btnPass_Click_wrong", Culture); } }
        
        internal static string btnPassSet_Click_empty { get { return ResourceManager.GetString("btnPassSet_Click_empty", Culture); } }
        
        internal static string loadInFromReg_Error { get { return ResourceManager.GetString("loadInFromReg_Error", Culture); } }
        
        internal static string loadOutFromReg_Error { get { return ResourceManager.GetString("loadOutFromReg_Error", Culture); } }
        
        internal static string loadOptFromReg_Error { get { return ResourceManager.GetString("loadOptFromReg_Error", Culture); } }
        
        internal static string loadLogFromReg_Error { get { return ResourceManager.GetString("loadLogFromReg_Error", Culture); } }
        
        internal static string btnIn_Click_desc { get { return ResourceManager.GetString("btnIn_Click_desc", Culture); } }
        
        internal static string btnOut_Click_desc { get { return ResourceManager.GetString("btnOut_Click_desc", Culture); } }
        
        internal static string btnOpt_Click_desc { get { return ResourceManager.GetString("btnOpt_Click_desc", Culture); } }
        
        /// <summary>
        /// Last key. As everywhere here, the literal must match the .resx entry in case as well.
        /// </summary>
        internal static string btnLog_Click_desc { get { return ResourceManager.GetString("btnLog_Click_desc", Culture); } }
    }
}
