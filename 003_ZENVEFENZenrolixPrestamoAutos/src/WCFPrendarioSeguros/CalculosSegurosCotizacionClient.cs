namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CalculosSegurosCotizacionClient : System.ServiceModel.ClientBase<ICalculosSegurosCotizacion>, ICalculosSegurosCotizacion {
        
        /// <remarks/>
        public CalculosSegurosCotizacionClient() {
        }
        
        /// <remarks/>
        public CalculosSegurosCotizacionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public CalculosSegurosCotizacionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CalculosSegurosCotizacionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CalculosSegurosCotizacionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public TablaCotizacionResponse CalcularTablaCotizacion(TablaCotizacionRequest req) {
            return base.Channel.CalcularTablaCotizacion(req);
        }
        
        /// <remarks/>
        public GastosAdministrativosResponse ObtenerGastosAdministrativosResponse(CotizadorVehiculoRequest req) {
            return base.Channel.ObtenerGastosAdministrativosResponse(req);
        }
        
        /// <remarks/>
        public SegurosAutoResponse CalcularSeguroAuto(SeguroAutoRequest req) {
            return base.Channel.CalcularSeguroAuto(req);
        }
        
        /// <remarks/>
        public SegurosVidaResponse CalcularSeguroVida(SeguroVidaRequest req) {
            return base.Channel.CalcularSeguroVida(req);
        }
        
        /// <remarks/>
        public SegurosDesempleoResponse CalcularSeguroDesempleo(SeguroDesempleoRequest req) {
            return base.Channel.CalcularSeguroDesempleo(req);
        }
    }
}
