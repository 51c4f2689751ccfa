namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiciosCobisCarteraPrendario.ICarteraPrendario")]
    public interface ICarteraPrendario {
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarOperacionUltimus no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ConsultarOperacionUltimus", ReplyAction="http://tempuri.org/ICarteraPrendario/ConsultarOperacionUltimusResponse")]
        ConsultarOperacionUltimusResponse ConsultarOperacionUltimus(ConsultarOperacionUltimusRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ConsultarOperacionUltimus", ReplyAction="http://tempuri.org/ICarteraPrendario/ConsultarOperacionUltimusResponse")]
        System.Threading.Tasks.Task<ConsultarOperacionUltimusResponse> ConsultarOperacionUltimusAsync(ConsultarOperacionUltimusRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación GenerarOperacionCompleta no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/GenerarOperacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/GenerarOperacionCompletaResponse")]
        GenerarOperacionCompletaResponse GenerarOperacionCompleta(GenerarOperacionCompletaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/GenerarOperacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/GenerarOperacionCompletaResponse")]
        System.Threading.Tasks.Task<GenerarOperacionCompletaResponse> GenerarOperacionCompletaAsync(GenerarOperacionCompletaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación CrearGarantia no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/CrearGarantia", ReplyAction="http://tempuri.org/ICarteraPrendario/CrearGarantiaResponse")]
        CrearGarantiaResponse CrearGarantia(CrearGarantiaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/CrearGarantia", ReplyAction="http://tempuri.org/ICarteraPrendario/CrearGarantiaResponse")]
        System.Threading.Tasks.Task<CrearGarantiaResponse> CrearGarantiaAsync(CrearGarantiaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ActivarGarantia no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ActivarGarantia", ReplyAction="http://tempuri.org/ICarteraPrendario/ActivarGarantiaResponse")]
        ActivarGarantiaResponse ActivarGarantia(ActivarGarantiaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ActivarGarantia", ReplyAction="http://tempuri.org/ICarteraPrendario/ActivarGarantiaResponse")]
        System.Threading.Tasks.Task<ActivarGarantiaResponse> ActivarGarantiaAsync(ActivarGarantiaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación GenerarLiquidacionCompleta no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/GenerarLiquidacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/GenerarLiquidacionCompletaResponse")]
        GenerarLiquidacionCompletaResponse GenerarLiquidacionCompleta(GenerarLiquidacionCompletaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/GenerarLiquidacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/GenerarLiquidacionCompletaResponse")]
        System.Threading.Tasks.Task<GenerarLiquidacionCompletaResponse> GenerarLiquidacionCompletaAsync(GenerarLiquidacionCompletaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ActualizarOperacionCompleta no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ActualizarOperacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/ActualizarOperacionCompletaResponse")]
        ActualizarOperacionCompletaResponse ActualizarOperacionCompleta(ActualizarOperacionCompletaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ActualizarOperacionCompleta", ReplyAction="http://tempuri.org/ICarteraPrendario/ActualizarOperacionCompletaResponse")]
        System.Threading.Tasks.Task<ActualizarOperacionCompletaResponse> ActualizarOperacionCompletaAsync(ActualizarOperacionCompletaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación RegistrarSeguro no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarSeguro", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarSeguroResponse")]
        RegistrarSeguroResponse RegistrarSeguro(RegistrarSeguroRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarSeguro", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarSeguroResponse")]
        System.Threading.Tasks.Task<RegistrarSeguroResponse> RegistrarSeguroAsync(RegistrarSeguroRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarDataFaseIIRegistrada no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ConsultarDataFaseIIRegistrada", ReplyAction="http://tempuri.org/ICarteraPrendario/ConsultarDataFaseIIRegistradaResponse")]
        ConsultarDataFaseIIRegistradaResponse ConsultarDataFaseIIRegistrada(ConsultarDataFaseIIRegistradaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/ConsultarDataFaseIIRegistrada", ReplyAction="http://tempuri.org/ICarteraPrendario/ConsultarDataFaseIIRegistradaResponse")]
        System.Threading.Tasks.Task<ConsultarDataFaseIIRegistradaResponse> ConsultarDataFaseIIRegistradaAsync(ConsultarDataFaseIIRegistradaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación RegistrarBeneficiario no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarBeneficiario", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarBeneficiarioResponse")]
        RegistrarBeneficiarioResponse RegistrarBeneficiario(RegistrarBeneficiarioRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarBeneficiario", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarBeneficiarioResponse")]
        System.Threading.Tasks.Task<RegistrarBeneficiarioResponse> RegistrarBeneficiarioAsync(RegistrarBeneficiarioRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación AnularOperaciones no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/AnularOperaciones", ReplyAction="http://tempuri.org/ICarteraPrendario/AnularOperacionesResponse")]
        AnularOperacionesResponse AnularOperaciones(AnularOperacionesRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/AnularOperaciones", ReplyAction="http://tempuri.org/ICarteraPrendario/AnularOperacionesResponse")]
        System.Threading.Tasks.Task<AnularOperacionesResponse> AnularOperacionesAsync(AnularOperacionesRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación RegistrarTasaEscalonada no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarTasaEscalonada", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarTasaEscalonadaResponse")]
        RegistrarTasaEscalonadaResponse RegistrarTasaEscalonada(RegistrarTasaEscalonadaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarTasaEscalonada", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarTasaEscalonadaResponse")]
        System.Threading.Tasks.Task<RegistrarTasaEscalonadaResponse> RegistrarTasaEscalonadaAsync(RegistrarTasaEscalonadaRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación RegistrarCodeudor no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarCodeudor", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarCodeudorResponse")]
        RegistrarCodeudorResponse RegistrarCodeudor(RegistrarCodeudorRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICarteraPrendario/RegistrarCodeudor", ReplyAction="http://tempuri.org/ICarteraPrendario/RegistrarCodeudorResponse")]
        System.Threading.Tasks.Task<RegistrarCodeudorResponse> RegistrarCodeudorAsync(RegistrarCodeudorRequest req);
    }
}
