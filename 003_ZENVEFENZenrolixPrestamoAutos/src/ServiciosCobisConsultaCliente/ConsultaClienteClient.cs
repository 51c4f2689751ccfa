namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConsultaClienteClient : System.ServiceModel.ClientBase<IConsultaCliente>, IConsultaCliente {
        
        /// <remarks/>
        public ConsultaClienteClient() {
        }
        
        /// <remarks/>
        public ConsultaClienteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ConsultaClienteClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultaClienteClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultaClienteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultarSolicitanteResponse ConsultarSolicitante(ConsultarSolicitanteRequest req) {
            return base.Channel.ConsultarSolicitante(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarSolicitanteResponse> ConsultarSolicitanteAsync(ConsultarSolicitanteRequest req) {
            return base.Channel.ConsultarSolicitanteAsync(req);
        }
    }
}
