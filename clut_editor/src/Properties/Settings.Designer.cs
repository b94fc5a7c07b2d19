namespace clut_editor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::misc.SettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime dtInstall {
            get { return ((global::System.DateTime)(this["dtInstall"])); }
            set { this["dtInstall"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iLang {
            get { return ((int)(this["iLang"])); }
            set { this["iLang"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ptFormMain {
            get { return ((global::System.Drawing.Point)(this["ptFormMain"])); }
            set { this["ptFormMain"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size szFormMain {
            get { return ((global::System.Drawing.Size)(this["szFormMain"])); }
            set { this["szFormMain"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strDirSpecified {
            get { return ((string)(this["strDirSpecified"])); }
            set { this["strDirSpecified"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDirSpecified {
            get { return ((bool)(this["isDirSpecified"])); }
            set { this["isDirSpecified"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strDirPrev {
            get { return ((string)(this["strDirPrev"])); }
            set { this["strDirPrev"] = value; }
        }
    }
}
