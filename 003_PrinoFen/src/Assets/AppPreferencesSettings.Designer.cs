namespace PrinoFen.Assets {
    using PrinoFen.Settings.AppPreferences;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    public sealed class AppPreferencesSettings : global::System.Configuration.ApplicationSettingsBase {
        private static AppPreferencesSettings defaultInstance = ((AppPreferencesSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppPreferencesSettings())));
        
        public static AppPreferencesSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public UnitSettingsDto UnitSettings {
            get {
                return ((UnitSettingsDto)(this["UnitSettings"]));
            }
            set {
                this["UnitSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CultureSettings {
            get {
                return ((string)(this["CultureSettings"]));
            }
            set {
                this["CultureSettings"] = value;
            }
        }
    }
}
