namespace PrinoFen.Assets {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    public sealed class ConnectionSettings : global::System.Configuration.ApplicationSettingsBase {
        private static ConnectionSettings defaultInstance = ((ConnectionSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ConnectionSettings())));
        
        public static ConnectionSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.RsSettingsDto RsSettings {
            get {
                return ((Settings.ConnectionSettings.RsSettingsDto)(this["RsSettings"]));
            }
            set {
                this["RsSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.OtherSettingsDto OtherSettings {
            get {
                return ((Settings.ConnectionSettings.OtherSettingsDto)(this["OtherSettings"]));
            }
            set {
                this["OtherSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.PasswordSettingsDto PasswordSettings {
            get {
                return ((Settings.ConnectionSettings.PasswordSettingsDto)(this["PasswordSettings"]));
            }
            set {
                this["PasswordSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.AddressSettingsDto AddressSettings {
            get {
                return ((Settings.ConnectionSettings.AddressSettingsDto)(this["AddressSettings"]));
            }
            set {
                this["AddressSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.TcpSettingsDto TcpSettings {
            get {
                return ((Settings.ConnectionSettings.TcpSettingsDto)(this["TcpSettings"]));
            }
            set {
                this["TcpSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.TcpServerSettingsDto TcpServerSettings {
            get {
                return ((Settings.ConnectionSettings.TcpServerSettingsDto)(this["TcpServerSettings"]));
            }
            set {
                this["TcpServerSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.OptoSettingsDto OptoSettings {
            get {
                return ((Settings.ConnectionSettings.OptoSettingsDto)(this["OptoSettings"]));
            }
            set {
                this["OptoSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.InterfaceSettingsDto InterfaceSettings {
            get {
                return ((Settings.ConnectionSettings.InterfaceSettingsDto)(this["InterfaceSettings"]));
            }
            set {
                this["InterfaceSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.SerialSettingsDto SerialSettings {
            get {
                return ((Settings.ConnectionSettings.SerialSettingsDto)(this["SerialSettings"]));
            }
            set {
                this["SerialSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.TcpConnectionsDto TcpConnections {
            get {
                return ((Settings.ConnectionSettings.TcpConnectionsDto)(this["TcpConnections"]));
            }
            set {
                this["TcpConnections"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Settings.ConnectionSettings.CsdSettingsDto CsdSettings {
            get {
                return ((Settings.ConnectionSettings.CsdSettingsDto)(this["CsdSettings"]));
            }
            set {
                this["CsdSettings"] = value;
            }
        }
    }
}
