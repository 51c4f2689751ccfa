namespace ZENVEFEN.Zenrolix.PrestamoAutos.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/GetScoringTarjeta/GetScoringTarjeta.asmx")]
        public string ZENVEFEN_Lanverix_TarjetaCredito_OMDM_GetScoringTarjeta {
            get {
                return ((string)(this["ZENVEFEN_Lanverix_TarjetaCredito_OMDM_GetScoringTarjeta"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TipoOperacionCredito")]
        public string TipoOperacionCredito {
            get {
                return ((string)(this["TipoOperacionCredito"]));
            }
        }
    }
}
