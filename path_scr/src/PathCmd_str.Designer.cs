namespace path_scr {
    /// <summary>
    ///   指定された文字列を検索するなどの、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PathCmd_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PathCmd_str() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("path_scr.PathCmd-str", typeof(PathCmd_str).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索の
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
        
        internal static string _EX_MSG {
            get {
                return ResourceManager.GetString("_EX_MSG", resourceCulture);
            }
        }
        
        internal static string _LOCATION {
            get {
                return ResourceManager.GetString("_LOCATION", resourceCulture);
            }
        }
        
        internal static string analizePathCmd_cmdCompileFailed {
            get {
                return ResourceManager.GetString("analizePathCmd_cmdCompileFailed", resourceCulture);
            }
        }
        
        internal static string analizePathCmd_nesting {
            get {
                return ResourceManager.GetString("analizePathCmd_nesting", resourceCulture);
            }
        }
        
        internal static string analizePathCmd_splitFailed {
            get {
                return ResourceManager.GetString("analizePathCmd_splitFailed", resourceCulture);
            }
        }
        
        internal static string analizePathCmd_unclosed {
            get {
                return ResourceManager.GetString("analizePathCmd_unclosed", resourceCulture);
            }
        }
        
        internal static string analizePathCmd_uncoupled {
            get {
                return ResourceManager.GetString("analizePathCmd_uncoupled", resourceCulture);
            }
        }
        
        internal static string readString_splitError {
            get {
                return ResourceManager.GetString("readString_splitError", resourceCulture);
            }
        }
        
        internal static string strArg_argNotSet {
            get {
                return ResourceManager.GetString("strArg_argNotSet", resourceCulture);
            }
        }
        
        internal static string strManual {
            get {
                return ResourceManager.GetString("strManual", resourceCulture);
            }
        }
    }
}
