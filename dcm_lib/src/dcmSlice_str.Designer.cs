#pragma warning disable 1591

namespace dcm_lib {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder によって自動的に生成されました
    // クラスのメンバを変更または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行し直してください。ないしは、VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class dcmSlice_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal dcmSlice_str() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dcm_lib.dcmSlice-str", typeof(dcmSlice_str).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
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
        
        internal static string _ALL {
            get {
                return ResourceManager.GetString("_ALL", resourceCulture);
            }
        }
        
        internal static string _EX_MSG {
            get {
                return ResourceManager.GetString("_EX_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャッシュlパスが無効です。
        /// </summary>
        internal static string cacheFiltInFile_CachePath_Invalid {
            get {
                return ResourceManager.GetString("cacheFiltInFile_CachePath_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フィルタ済スライスのファイルへのキャッシュ エラーです。
        /// </summary>
        internal static string cacheFiltInFile_Error {
            get {
                return ResourceManager.GetString("cacheFiltInFile_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャッシュlパスが無効です。
        /// </summary>
        internal static string cacheOrgInFile_CachePath_Invalid {
            get {
                return ResourceManager.GetString("cacheOrgInFile_CachePath_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オリジナルのボリュームのファイルへのキャッシュ エラーです。
        /// </summary>
        internal static string cacheOrgInFile_Error {
            get {
                return ResourceManager.GetString("cacheOrgInFile_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   スライスから、smPlaneのビットマップへの変換処理エラーです。
        /// </summary>
        internal static string calcBmpByPlane_Error {
            get {
                return ResourceManager.GetString("calcBmpByPlane_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   rectOrg!==newPoint(0,0)ですが、rectOrgRealの大きさが目盛の長さになっています。
        /// </summary>
        internal static string calcBmpFromPlanePart_rectOrgArgError {
            get {
                return ResourceManager.GetString("calcBmpFromPlanePart_rectOrgArgError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイル読込失敗です。
        /// </summary>
        internal static string readDcmFile_LoadFileFailed {
            get {
                return ResourceManager.GetString("readDcmFile_LoadFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フィルタ済スライスをファイルから読込み中にエラーが発生しました。
        /// </summary>
        internal static string restoreFiltFromFile_Error {
            get {
                return ResourceManager.GetString("restoreFiltFromFile_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オリジナルのボリュームをファイルから読込み中にエラーが発生しました。
        /// </summary>
        internal static string restoreOrgFromFile_Error {
            get {
                return ResourceManager.GetString("restoreOrgFromFile_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   strPathArgのstrLength===0です。
        /// </summary>
        internal static string strPathArg_Length_0 {
            get {
                return ResourceManager.GetString("strPathArg_Length_0", resourceCulture);
            }
        }
    }
}
