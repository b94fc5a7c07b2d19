namespace dcm_lib {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class dcmElement_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal dcmElement_str() {
        }
        
        /// <summary>
        ///   このクラスが使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dcm_lib.dcmElement-str", typeof(dcmElement_str).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをすべてについてオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0} に似た文字列を検索します。
        /// </summary>
        internal static string _EX_MSG {
            get {
                return ResourceManager.GetString("_EX_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Addr: に似た文字列を検索します。
        /// </summary>
        internal static string ADDR {
            get {
                return ResourceManager.GetString("ADDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた End for calcNestInfoOfNestGrp, Invalid has end. に似た文字列を検索します。
        /// </summary>
        internal static string calcNest_EndNotFound {
            get {
                return ResourceManager.GetString("calcNest_EndNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Invalidity found in calcNestInfoOfNestGrp. に似た文字列を検索します。
        /// </summary>
        internal static string calcNest_Invalid {
            get {
                return ResourceManager.GetString("calcNest_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Error ocurred. Let developer know. Nest calc Failed に似た文字列を検索します。
        /// </summary>
        internal static string ctor_calcNestFailed {
            get {
                return ResourceManager.GetString("ctor_calcNestFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Error ocurred while decoding. に似た文字列を検索します。
        /// </summary>
        internal static string decrypt_Error {
            get {
                return ResourceManager.GetString("decrypt_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Element Addr: に似た文字列を検索します。
        /// </summary>
        internal static string ELE_ADDR {
            get {
                return ResourceManager.GetString("ELE_ADDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Error ocurred while encoding. に似た文字列を検索します。
        /// </summary>
        internal static string encrypt_Error {
            get {
                return ResourceManager.GetString("encrypt_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Group Len = に似た文字列を検索します。
        /// </summary>
        internal static string GRP_LEN_TAG {
            get {
                return ResourceManager.GetString("GRP_LEN_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Failed in search info data. に似た文字列を検索します。
        /// </summary>
        internal static string invEndian_DataFailed {
            get {
                return ResourceManager.GetString("invEndian_DataFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Failed in search the end of nest grp. に似た文字列を検索します。
        /// </summary>
        internal static string invEndian_NestDataFailed {
            get {
                return ResourceManager.GetString("invEndian_NestDataFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Failed in treat the group of nest information. に似た文字列を検索します。
        /// </summary>
        internal static string invEndian_NestGrpFailed {
            get {
                return ResourceManager.GetString("invEndian_NestGrpFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Failed in treat the length of the last nest grp. に似た文字列を検索します。
        /// </summary>
        internal static string invEndian_NestLenFailed {
            get {
                return ResourceManager.GetString("invEndian_NestLenFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Failed in treat the tag of nest information. に似た文字列を検索します。
        /// </summary>
        internal static string invEndian_NestTagFailed {
            get {
                return ResourceManager.GetString("invEndian_NestTagFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Length: に似た文字列を検索します。
        /// </summary>
        internal static string LEN {
            get {
                return ResourceManager.GetString("LEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Name: に似た文字列を検索します。
        /// </summary>
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Nest End String に似た文字列を検索します。
        /// </summary>
        internal static string NEST_END {
            get {
                return ResourceManager.GetString("NEST_END", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Nest Item at ... に似た文字列を検索します。
        /// </summary>
        internal static string NEST_ITEM_ADDR {
            get {
                return ResourceManager.GetString("NEST_ITEM_ADDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Nest Start String に似た文字列を検索します。
        /// </summary>
        internal static string NEST_START {
            get {
                return ResourceManager.GetString("NEST_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた と Nest Title String に似た文字列を検索します。
        /// </summary>
        internal static string NEST_TITLE {
            get {
                return ResourceManager.GetString("NEST_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた プライベートタグ に似た文字列を検索します。
        /// </summary>
        internal static string PRIVATE_TAG {
            get {
                return ResourceManager.GetString("PRIVATE_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Error ocurred in swap File TM Header. に似た文字列を検索します。
        /// </summary>
        internal static string swHeader_Error {
            get {
                return ResourceManager.GetString("swHeader_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Tag: に似た文字列を検索します。
        /// </summary>
        internal static string TAG {
            get {
                return ResourceManager.GetString("TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Type: に似た文字列を検索します。
        /// </summary>
        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 未定義 に似た文字列を検索します。
        /// </summary>
        internal static string UNDEFINED_TAG {
            get {
                return ResourceManager.GetString("UNDEFINED_TAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Too long to read に似た文字列を検索します。
        /// </summary>
        internal static string VERY_LONG {
            get {
                return ResourceManager.GetString("VERY_LONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Value Multiplicity: に似た文字列を検索します。
        /// </summary>
        internal static string VM {
            get {
                return ResourceManager.GetString("VM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Value Representation: に似た文字列を検索します。
        /// </summary>
        internal static string VR {
            get {
                return ResourceManager.GetString("VR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Actual Value: に似た文字列を検索します。
        /// </summary>
        internal static string VRACT {
            get {
                return ResourceManager.GetString("VRACT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Value Representation: に似た文字列を検索します。
        /// </summary>
        internal static string VRS {
            get {
                return ResourceManager.GetString("VRS", resourceCulture);
            }
        }
    }
}
