namespace tbl_maker.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::misc.SettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1800-01-01")]
        public global::System.DateTime dtInstall {
            get {
                return ((global::System.DateTime)(this["dtInstall"]));
            }
            set {
                this["dtInstall"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strLang {
            get {
                return ((string)(this["strLang"]));
            }
            set {
                this["strLang"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ptFormMain {
            get {
                return ((global::System.Drawing.Point)(this["ptFormMain"]));
            }
            set {
                this["ptFormMain"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("634, 478")]
        public global::System.Drawing.Size szFormMain {
            get {
                return ((global::System.Drawing.Size)(this["szFormMain"]));
            }
            set {
                this["szFormMain"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontAll {
            get {
                return ((global::System.Drawing.Font)(this["fontAll"]));
            }
            set {
                this["fontAll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strAddFilesDir {
            get {
                return ((string)(this["strAddFilesDir"]));
            }
            set {
                this["strAddFilesDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strAddDir {
            get {
                return ((string)(this["strAddDir"]));
            }
            set {
                this["strAddDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strFileListDir {
            get {
                return ((string)(this["strFileListDir"]));
            }
            set {
                this["strFileListDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strTagListDir {
            get {
                return ((string)(this["strTagListDir"]));
            }
            set {
                this["strTagListDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strSaveTableDir {
            get {
                return ((string)(this["strSaveTableDir"]));
            }
            set {
                this["strSaveTableDir"] = value;
            }
        }
    }
}
