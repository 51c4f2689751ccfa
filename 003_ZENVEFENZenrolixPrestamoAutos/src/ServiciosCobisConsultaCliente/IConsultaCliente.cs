namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiciosCobisConsultaCliente.IConsultaCliente")]
    public interface IConsultaCliente {
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarSolicitante no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCliente/ConsultarSolicitante", ReplyAction="http://tempuri.org/IConsultaCliente/ConsultarSolicitanteResponse")]
        ConsultarSolicitanteResponse ConsultarSolicitante(ConsultarSolicitanteRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCliente/ConsultarSolicitante", ReplyAction="http://tempuri.org/IConsultaCliente/ConsultarSolicitanteResponse")]
        System.Threading.Tasks.Task<ConsultarSolicitanteResponse> ConsultarSolicitanteAsync(ConsultarSolicitanteRequest req);
    }
}
