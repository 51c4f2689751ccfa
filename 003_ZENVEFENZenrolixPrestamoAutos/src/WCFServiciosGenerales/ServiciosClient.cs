namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiciosClient : System.ServiceModel.ClientBase<IServicios>, IServicios {
        
        /// <remarks/>
        public ServiciosClient() {
        }
        
        /// <remarks/>
        public ServiciosClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ServiciosClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiciosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiciosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ObtenerDatosCICBDResponse ObtenerDatosCICBD(ObtenerDatosCICBDRequest req) {
            return base.Channel.ObtenerDatosCICBD(req);
        }
        
        /// <remarks/>
        public ObtenerNumeroBoletaResponse ObtenerNumeroBoleta(ObtenerNumeroBoletaRequest req) {
            return base.Channel.ObtenerNumeroBoleta(req);
        }
        
        /// <remarks/>
        public ObtenerEstratoSocialResponse ObtenerEstratoSocial(ObtenerEstratoSocialRequest req) {
            return base.Channel.ObtenerEstratoSocial(req);
        }
        
        /// <remarks/>
        public ObtenerNivelCapacidadPagoDeudorResponse ObtenerNivelCapacidadPagoDeudor(ObtenerNivelCapacidadPagoDeudorRequest req) {
            return base.Channel.ObtenerNivelCapacidadPagoDeudor(req);
        }
        
        /// <remarks/>
        public ClasificaGeneradorMonedaResponse ClasificaGeneradorMoneda(ClasificaGeneradorMonedaRequest req) {
            return base.Channel.ClasificaGeneradorMoneda(req);
        }
        
        /// <remarks/>
        public ObtenerSalarioNetoResponse ObtenerSalarioNeto(ObtenerSalarioNetoRequest req) {
            return base.Channel.ObtenerSalarioNeto(req);
        }
        
        /// <remarks/>
        public EvaluarCICResponse EvaluarCIC(EvaluarCICRequest req) {
            return base.Channel.EvaluarCIC(req);
        }
        
        /// <remarks/>
        public ObtenerCategoriaRiesgoResponse ObtenerCategoriaRiesgo(ObtenerCategoriaRiesgoRequest req) {
            return base.Channel.ObtenerCategoriaRiesgo(req);
        }
        
        /// <remarks/>
        public ObtenerInformacionClienteResponse ObtenerInformacionCliente(ObtenerInformacionClienteRequest req) {
            return base.Channel.ObtenerInformacionCliente(req);
        }
    }
}
