/*
 * Adds user-scoped string and integer settings to the partial Settings class. Each property is a
 * typed wrapper over the settings indexer, keyed by a string equal to the property's own name. A
 * read returns the stored value or, before anything has been saved, the default from its attribute
 * converted to the property's type.
 */
namespace dcm_conv.Properties {
    
    
    // The administrator settings of FormSetting (the other settings are in Settings.Designer.cs).
    internal sealed partial class Settings {
        
        /// <summary>
        /// UserScopedSetting keeps the value per user and lets the setter change it at run time;
        /// the change persists only once the settings are saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strInputDirSetting {
            // The key must match the property name exactly, because the settings base looks the
            // value up by that name; the cast expects the stored object to be a string.
            get { return ((string)(this["strInputDirSetting"])); }
            set { this["strInputDirSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOutputSetting {
            // The default "0" is converted to int on first read, so a profile that never set this
            // value reads 0.
            get { return ((int)(this["iOutputSetting"])); }
            set { this["iOutputSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strOutputDirSetting {
            get { return ((string)(this["strOutputDirSetting"])); }
            set { this["strOutputDirSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strOptFileSetting {
            get { return ((string)(this["strOptFileSetting"])); }
            set { this["strOptFileSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iLogSetting {
            get { return ((int)(this["iLogSetting"])); }
            set { this["iLogSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strLogFileSetting {
            get { return ((string)(this["strLogFileSetting"])); }
            set { this["strLogFileSetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strHassedPwd {
            // Read and written like the other string settings; this class only stores and returns
            // the value and does no processing on it.
            get { return ((string)(this["strHassedPwd"])); }
            set { this["strHassedPwd"] = value; }
        }
    }
}
