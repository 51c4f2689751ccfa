namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConsultaGeneralClient : System.ServiceModel.ClientBase<IConsultaGeneral>, IConsultaGeneral {
        
        /// <remarks/>
        public ConsultaGeneralClient() {
        }
        
        /// <remarks/>
        public ConsultaGeneralClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ConsultaGeneralClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultaGeneralClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultaGeneralClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultarTasaCambioResponse ConsultarTasaCambio(ConsultarTasaCambioRequest req) {
            return base.Channel.ConsultarTasaCambio(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarTasaCambioResponse> ConsultarTasaCambioAsync(ConsultarTasaCambioRequest req) {
            return base.Channel.ConsultarTasaCambioAsync(req);
        }
        
        /// <remarks/>
        public ConsultarOficialNombreResponse ConsultarOficialNombre(ConsultarOficialNombreRequest req) {
            return base.Channel.ConsultarOficialNombre(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarOficialNombreResponse> ConsultarOficialNombreAsync(ConsultarOficialNombreRequest req) {
            return base.Channel.ConsultarOficialNombreAsync(req);
        }
        
        /// <remarks/>
        public ConsultarFechaProcesoCobisResponse ConsultarFechaProcesoCobis(ConsultarFechaProcesoCobisRequest req) {
            return base.Channel.ConsultarFechaProcesoCobis(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarFechaProcesoCobisResponse> ConsultarFechaProcesoCobisAsync(ConsultarFechaProcesoCobisRequest req) {
            return base.Channel.ConsultarFechaProcesoCobisAsync(req);
        }
    }
}
