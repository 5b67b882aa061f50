namespace GalnoNex.DataLoggingModule.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DRIVER={{MySQL ODBC 3.51 Driver}};SERVER={0};PORT={1};DATABASE={4};USER={2};PASSWORD={3};OPTION" +
            "=3;")]
        public string ConnectionStringMySQL {
            get {
                return ((string)(this["ConnectionStringMySQL"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Driver={{SQL Server}};Server={0};Database={4};Uid={2};Pwd={3}")]
        public string ConnectionStringSql {
            get {
                return ((string)(this["ConnectionStringSql"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={5};Persist Security Info=False")]
        public string ConnectionStringAccess2007 {
            get {
                return ((string)(this["ConnectionStringAccess2007"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={5}")]
        public string ConnectionStringAccess {
            get {
                return ((string)(this["ConnectionStringAccess"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2" +
            "001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Device" +
            "Name</string>\r\n  <string>Pressure</string>\r\n  <string>Temperature</string>\r\n " +
            " <string>VolumetricFlow</string>\r\n  <string>MassFlow</string>\r\n  <string>SetPoint<" +
            "/string>\r\n  <string>Totalizer</string>\r\n  <string>Gas</string>\r\n  <string>LogDate<" +
            "/string>\r\n  <string>LogTime</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection DatabaseFieldNames {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["DatabaseFieldNames"]));
            }
            set {
                this["DatabaseFieldNames"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"|DataDirectory|\\support files\\databa" +
            "se\\shell.mdb\";Persist Security Info=True")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string shellConnectionString {
            get {
                return ((string)(this["shellConnectionString"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogPath {
            get {
                return ((string)(this["LogPath"]));
            }
            set {
                this["LogPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Driver={{Microsoft Access Driver (*.mdb)}};Dbq={5};Uid=Admin;Pwd=;ExtendedAnsiSQL=1")]
        public string ConnectionStringAccessODBC {
            get {
                return ((string)(this["ConnectionStringAccessODBC"]));
            }
            set {
                this["ConnectionStringAccessODBC"] = value;
            }
        }
    }
}
