namespace SyriTor.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public SyriTor.PackageCore.SerializableStringDictionary LastDirectoryCollections {
            get {
                return ((SyriTor.PackageCore.SerializableStringDictionary)(this["LastDirectoryCollections"]));
            }
            set {
                this["LastDirectoryCollections"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int DefaultImageInterval {
            get {
                return ((int)(this["DefaultImageInterval"]));
            }
            set {
                this["DefaultImageInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DefaultSlideMode {
            get {
                return ((int)(this["DefaultSlideMode"]));
            }
            set {
                this["DefaultSlideMode"] = value;
            }
        }
    }
}
