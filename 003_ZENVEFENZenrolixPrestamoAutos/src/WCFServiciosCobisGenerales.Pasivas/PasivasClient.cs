namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosCobisGenerales.Pasivas {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PasivasClient : System.ServiceModel.ClientBase<IPasivas>, IPasivas {
        
        /// <remarks/>
        public PasivasClient() {
        }
        
        /// <remarks/>
        public PasivasClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public PasivasClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PasivasClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PasivasClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public CrearCuentaResponse CrearCuenta(CrearCuentaRequest req) {
            return base.Channel.CrearCuenta(req);
        }
    }
}
