namespace PrinoFen.Assets {
    using PrinoFen.Settings.ArchiveSettings;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.12.0.0")]
    public sealed class ArchiveSettings : global::System.Configuration.ApplicationSettingsBase {
        private static ArchiveSettings defaultInstance = ((ArchiveSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ArchiveSettings())));
        
        public static ArchiveSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualMonthProfile {
            get {
                return ((ArchiveSettingsDto)(this["VirtualMonthProfile"]));
            }
            set {
                this["VirtualMonthProfile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualLoadArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualLoadArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualLoadArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualSecondLoadArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualSecondLoadArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualSecondLoadArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualDayArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualDayArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualDayArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualMonthArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualMonthArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualMonthArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualHourArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualHourArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualHourArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualYearArchiveProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualYearArchiveProfileWithScaler"]));
            }
            set {
                this["VirtualYearArchiveProfileWithScaler"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ArchiveSettingsDto VirtualPqpProfileWithScaler {
            get {
                return ((ArchiveSettingsDto)(this["VirtualPqpProfileWithScaler"]));
            }
            set {
                this["VirtualPqpProfileWithScaler"] = value;
            }
        }
    }
}
