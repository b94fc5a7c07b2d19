namespace dcm_conv.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iNumInstall {
            get { return ((int)(this["iNumInstall"])); }
            set { this["iNumInstall"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iNumAppIns {
            get { return ((int)(this["iNumAppIns"])); }
            set { this["iNumAppIns"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iLang {
            get { return ((int)(this["iLang"])); }
            set { this["iLang"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDx {
            get { return ((bool)(this["isDx"])); }
            set { this["isDx"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ptFormMain {
            get { return ((global::System.Drawing.Point)(this["ptFormMain"])); }
            set { this["ptFormMain"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt, style=Bold")]
        public global::System.Drawing.Font fontPrev {
            get { return ((global::System.Drawing.Font)(this["fontPrev"])); }
            set { this["fontPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightGreen")]
        public global::System.Drawing.Color colPrev {
            get { return ((global::System.Drawing.Color)(this["colPrev"])); }
            set { this["colPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strInputDirPrev {
            get { return ((string)(this["strInputDirPrev"])); }
            set { this["strInputDirPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCopyNonDicomPrev {
            get { return ((bool)(this["isCopyNonDicomPrev"])); }
            set { this["isCopyNonDicomPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isInvEndianPrev {
            get { return ((bool)(this["isInvEndianPrev"])); }
            set { this["isInvEndianPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isOptDlgPrev {
            get { return ((bool)(this["isOptDlgPrev"])); }
            set { this["isOptDlgPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isOptFilePrev {
            get { return ((bool)(this["isOptFilePrev"])); }
            set { this["isOptFilePrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strOptFilePrev {
            get { return ((string)(this["strOptFilePrev"])); }
            set { this["strOptFilePrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strOutputDirPrev {
            get { return ((string)(this["strOutputDirPrev"])); }
            set { this["strOutputDirPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isOutputPathPrev {
            get { return ((bool)(this["isOutputPathPrev"])); }
            set { this["isOutputPathPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isExtPrev {
            get { return ((bool)(this["isExtPrev"])); }
            set { this["isExtPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{ODIR}\\{RDIR}\\{FILENAME}")]
        public string strOutputPathPrev {
            get { return ((string)(this["strOutputPathPrev"])); }
            set { this["strOutputPathPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isOutputOverPrev {
            get { return ((bool)(this["isOutputOverPrev"])); }
            set { this["isOutputOverPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strLogFilePrev {
            get { return ((string)(this["strLogFilePrev"])); }
            set { this["strLogFilePrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isStudyPrev {
            get { return ((bool)(this["isStudyPrev"])); }
            set { this["isStudyPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isPtNamePrev {
            get { return ((bool)(this["isPtNamePrev"])); }
            set { this["isPtNamePrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isPtIdPrev {
            get { return ((bool)(this["isPtIdPrev"])); }
            set { this["isPtIdPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPtBirthPrev {
            get { return ((bool)(this["isPtBirthPrev"])); }
            set { this["isPtBirthPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPtSexPrev {
            get { return ((bool)(this["isPtSexPrev"])); }
            set { this["isPtSexPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPtAgePrev {
            get { return ((bool)(this["isPtAgePrev"])); }
            set { this["isPtAgePrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPtWeightPrev {
            get { return ((bool)(this["isPtWeightPrev"])); }
            set { this["isPtWeightPrev"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isReqLog {
            get { return ((bool)(this["isReqLog"])); }
            set { this["isReqLog"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iInputSetting {
            get { return ((int)(this["iInputSetting"])); }
            set { this["iInputSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptSetting {
            get { return ((int)(this["iOptSetting"])); }
            set { this["iOptSetting"] = value; }
        }
    }
}
