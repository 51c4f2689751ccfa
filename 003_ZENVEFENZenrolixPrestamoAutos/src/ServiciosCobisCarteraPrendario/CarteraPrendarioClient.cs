namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CarteraPrendarioClient : System.ServiceModel.ClientBase<ICarteraPrendario>, ICarteraPrendario {
        
        /// <remarks/>
        public CarteraPrendarioClient() {
        }
        
        /// <remarks/>
        public CarteraPrendarioClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public CarteraPrendarioClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CarteraPrendarioClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CarteraPrendarioClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ConsultarOperacionUltimusResponse ConsultarOperacionUltimus(ConsultarOperacionUltimusRequest req) {
            return base.Channel.ConsultarOperacionUltimus(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarOperacionUltimusResponse> ConsultarOperacionUltimusAsync(ConsultarOperacionUltimusRequest req) {
            return base.Channel.ConsultarOperacionUltimusAsync(req);
        }
        
        /// <remarks/>
        public GenerarOperacionCompletaResponse GenerarOperacionCompleta(GenerarOperacionCompletaRequest req) {
            return base.Channel.GenerarOperacionCompleta(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GenerarOperacionCompletaResponse> GenerarOperacionCompletaAsync(GenerarOperacionCompletaRequest req) {
            return base.Channel.GenerarOperacionCompletaAsync(req);
        }
        
        /// <remarks/>
        public CrearGarantiaResponse CrearGarantia(CrearGarantiaRequest req) {
            return base.Channel.CrearGarantia(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<CrearGarantiaResponse> CrearGarantiaAsync(CrearGarantiaRequest req) {
            return base.Channel.CrearGarantiaAsync(req);
        }
        
        /// <remarks/>
        public ActivarGarantiaResponse ActivarGarantia(ActivarGarantiaRequest req) {
            return base.Channel.ActivarGarantia(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ActivarGarantiaResponse> ActivarGarantiaAsync(ActivarGarantiaRequest req) {
            return base.Channel.ActivarGarantiaAsync(req);
        }
        
        /// <remarks/>
        public GenerarLiquidacionCompletaResponse GenerarLiquidacionCompleta(GenerarLiquidacionCompletaRequest req) {
            return base.Channel.GenerarLiquidacionCompleta(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GenerarLiquidacionCompletaResponse> GenerarLiquidacionCompletaAsync(GenerarLiquidacionCompletaRequest req) {
            return base.Channel.GenerarLiquidacionCompletaAsync(req);
        }
        
        /// <remarks/>
        public ActualizarOperacionCompletaResponse ActualizarOperacionCompleta(ActualizarOperacionCompletaRequest req) {
            return base.Channel.ActualizarOperacionCompleta(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ActualizarOperacionCompletaResponse> ActualizarOperacionCompletaAsync(ActualizarOperacionCompletaRequest req) {
            return base.Channel.ActualizarOperacionCompletaAsync(req);
        }
        
        /// <remarks/>
        public RegistrarSeguroResponse RegistrarSeguro(RegistrarSeguroRequest req) {
            return base.Channel.RegistrarSeguro(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<RegistrarSeguroResponse> RegistrarSeguroAsync(RegistrarSeguroRequest req) {
            return base.Channel.RegistrarSeguroAsync(req);
        }
        
        /// <remarks/>
        public ConsultarDataFaseIIRegistradaResponse ConsultarDataFaseIIRegistrada(ConsultarDataFaseIIRegistradaRequest req) {
            return base.Channel.ConsultarDataFaseIIRegistrada(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ConsultarDataFaseIIRegistradaResponse> ConsultarDataFaseIIRegistradaAsync(ConsultarDataFaseIIRegistradaRequest req) {
            return base.Channel.ConsultarDataFaseIIRegistradaAsync(req);
        }
        
        /// <remarks/>
        public RegistrarBeneficiarioResponse RegistrarBeneficiario(RegistrarBeneficiarioRequest req) {
            return base.Channel.RegistrarBeneficiario(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<RegistrarBeneficiarioResponse> RegistrarBeneficiarioAsync(RegistrarBeneficiarioRequest req) {
            return base.Channel.RegistrarBeneficiarioAsync(req);
        }
        
        /// <remarks/>
        public AnularOperacionesResponse AnularOperaciones(AnularOperacionesRequest req) {
            return base.Channel.AnularOperaciones(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<AnularOperacionesResponse> AnularOperacionesAsync(AnularOperacionesRequest req) {
            return base.Channel.AnularOperacionesAsync(req);
        }
        
        /// <remarks/>
        public RegistrarTasaEscalonadaResponse RegistrarTasaEscalonada(RegistrarTasaEscalonadaRequest req) {
            return base.Channel.RegistrarTasaEscalonada(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<RegistrarTasaEscalonadaResponse> RegistrarTasaEscalonadaAsync(RegistrarTasaEscalonadaRequest req) {
            return base.Channel.RegistrarTasaEscalonadaAsync(req);
        }
        
        /// <remarks/>
        public RegistrarCodeudorResponse RegistrarCodeudor(RegistrarCodeudorRequest req) {
            return base.Channel.RegistrarCodeudor(req);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<RegistrarCodeudorResponse> RegistrarCodeudorAsync(RegistrarCodeudorRequest req) {
            return base.Channel.RegistrarCodeudorAsync(req);
        }
    }
}
