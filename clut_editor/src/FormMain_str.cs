/*
 * Exposes the editor's UI strings, such as titles, column headings, format names and explanations,
 * file filters, messages and dialog button labels, as static properties. Each property looks up
 * its key in the resource set named by the string below, on every access, through one shared
 * ResourceManager and the Culture setting.
 */
namespace clut_editor {
    /// <summary>
    ///   clut_editor.FormMain-str の文字列リソースクラス (StronglyTypedResourceBuilder の形式)。
    /// </summary>
    internal class FormMain_str {
        
        /// <summary>
        /// Created on first use by the ResourceManager property and then reused.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Builds the manager on first access, so no resources are touched until a string is
        /// needed.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name holds a hyphen, unlike the class name, and the resources are
                    // read from this class's own assembly.
                    resourceMan = new global::System.Resources.ResourceManager("clut_editor.FormMain-str", typeof(FormMain_str).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Left null, the lookups use the current UI culture; setting it makes all later lookups
        /// use that culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        /// Program name, shown as the About box title and on its first line.
        /// </summary>
        internal static string _CLUT_NAME { get { return ResourceManager.GetString("_CLUT_NAME", Culture); } }
        
        /// <summary>
        /// Format string with a {0} slot, filled with the assembly version by FormAbout.
        /// </summary>
        internal static string _About_Version { get { return ResourceManager.GetString("_About_Version", Culture); } }
        
        /// <summary>
        /// Column headings; like every property here, each reads the resource on each access, so a
        /// change of Culture shows up at the next read.
        /// </summary>
        internal static string _COL_Val { get { return ResourceManager.GetString("_COL_Val", Culture); } }
        
        internal static string _COL_Color { get { return ResourceManager.GetString("_COL_Color", Culture); } }
        
        internal static string _COL_Red { get { return ResourceManager.GetString("_COL_Red", Culture); } }
        
        internal static string _COL_Green { get { return ResourceManager.GetString("_COL_Green", Culture); } }
        
        internal static string _COL_Blue { get { return ResourceManager.GetString("_COL_Blue", Culture); } }
        
        /// <summary>
        /// Format names, each paired by suffix with an _Exp_ text below.
        /// </summary>
        internal static string _Fmt_Null { get { return ResourceManager.GetString("_Fmt_Null", Culture); } }
        
        internal static string _Fmt_Simple { get { return ResourceManager.GetString("_Fmt_Simple", Culture); } }
        
        internal static string _Fmt_Siemens { get { return ResourceManager.GetString("_Fmt_Siemens", Culture); } }
        
        internal static string _Fmt_Struct { get { return ResourceManager.GetString("_Fmt_Struct", Culture); } }
        
        internal static string _Fmt_Tab { get { return ResourceManager.GetString("_Fmt_Tab", Culture); } }
        
        internal static string _Fmt_Spc { get { return ResourceManager.GetString("_Fmt_Spc", Culture); } }
        
        internal static string _Fmt_Csv { get { return ResourceManager.GetString("_Fmt_Csv", Culture); } }
        
        internal static string _Fmt_Hex { get { return ResourceManager.GetString("_Fmt_Hex", Culture); } }
        
        /// <summary>
        /// Explanations, with the same suffixes as the _Fmt_ names above.
        /// </summary>
        internal static string _Exp_Null { get { return ResourceManager.GetString("_Exp_Null", Culture); } }
        
        internal static string _Exp_Simple { get { return ResourceManager.GetString("_Exp_Simple", Culture); } }
        
        internal static string _Exp_Siemens { get { return ResourceManager.GetString("_Exp_Siemens", Culture); } }
        
        internal static string _Exp_Struct { get { return ResourceManager.GetString("_Exp_Struct", Culture); } }
        
        internal static string _Exp_Tab { get { return ResourceManager.GetString("_Exp_Tab", Culture); } }
        
        internal static string _Exp_Spc { get { return ResourceManager.GetString("_Exp_Spc", Culture); } }
        
        internal static string _Exp_Csv { get { return ResourceManager.GetString("_Exp_Csv", Culture); } }
        
        internal static string _Exp_Hex { get { return ResourceManager.GetString("_Exp_Hex", Culture); } }
        
        /// <summary>
        /// File dialog filter texts.
        /// </summary>
        internal static string _Filter_lut { get { return ResourceManager.GetString("_Filter_lut", Culture); } }
        
        internal static string _Filter_clut { get { return ResourceManager.GetString("_Filter_clut", Culture); } }
        
        internal static string _Filter_txt { get { return ResourceManager.GetString("_Filter_txt", Culture); } }
        
        internal static string _Filter_csv { get { return ResourceManager.GetString("_Filter_csv", Culture); } }
        
        internal static string _Filter_CLUT_All { get { return ResourceManager.GetString("_Filter_CLUT_All", Culture); } }
        
        internal static string _Filter_bmp { get { return ResourceManager.GetString("_Filter_bmp", Culture); } }
        
        internal static string _Filter_jpg { get { return ResourceManager.GetString("_Filter_jpg", Culture); } }
        
        internal static string _Filter_ico { get { return ResourceManager.GetString("_Filter_ico", Culture); } }
        
        internal static string _Filter_All { get { return ResourceManager.GetString("_Filter_All", Culture); } }
        
        /// <summary>
        /// Message texts, named after the handler or method that shows them.
        /// </summary>
        internal static string ClutLoadSuccess { get { return ResourceManager.GetString("ClutLoadSuccess", Culture); } }
        
        internal static string btnClutLoad_Click_FileNotFound { get { return ResourceManager.GetString("btnClutLoad_Click_FileNotFound", Culture); } }
        
        internal static string btnClutLoad_Click_LoadFailed { get { return ResourceManager.GetString("btnClutLoad_Click_LoadFailed", Culture); } }
        
        internal static string btnClutLoad_Click_InterpretFailed { get { return ResourceManager.GetString("btnClutLoad_Click_InterpretFailed", Culture); } }
        
        internal static string cmBLang_SelectedIndexChanged_Msg { get { return ResourceManager.GetString("cmBLang_SelectedIndexChanged_Msg", Culture); } }
        
        internal static string iBit_set_OutOfScope { get { return ResourceManager.GetString("iBit_set_OutOfScope", Culture); } }
        
        internal static string pasteCells_NotSelected { get { return ResourceManager.GetString("pasteCells_NotSelected", Culture); } }
        
        internal static string pasteCells_PasteFailed { get { return ResourceManager.GetString("pasteCells_PasteFailed", Culture); } }
        
        internal static string saveClut_ErrRetry { get { return ResourceManager.GetString("saveClut_ErrRetry", Culture); } }
        
        internal static string saveClut_PathNotSpecified { get { return ResourceManager.GetString("saveClut_PathNotSpecified", Culture); } }
        
        /// <summary>
        /// Messages for a null table and for a length that is not a power of two.
        /// </summary>
        internal static string updateAcol_acolArgNull { get { return ResourceManager.GetString("updateAcol_acolArgNull", Culture); } }
        
        internal static string updateAcol_acolLenNot2Pow { get { return ResourceManager.GetString("updateAcol_acolLenNot2Pow", Culture); } }
        
        /// <summary>
        /// Labels of the three buttons that the dialog constructor of FormMain adds.
        /// </summary>
        internal static string dlg_OK { get { return ResourceManager.GetString("dlg_OK", Culture); } }
        
        internal static string dlg_Cancel { get { return ResourceManager.GetString("dlg_Cancel", Culture); } }
        
        internal static string dlg_Apply { get { return ResourceManager.GetString("dlg_Apply", Culture); } }
    }
}
