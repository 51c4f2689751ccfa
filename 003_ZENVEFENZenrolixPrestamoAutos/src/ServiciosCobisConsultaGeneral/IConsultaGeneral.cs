namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiciosCobisConsultaGeneral.IConsultaGeneral")]
    public interface IConsultaGeneral {
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarTasaCambio no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarTasaCambio", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarTasaCambioResponse")]
        ConsultarTasaCambioResponse ConsultarTasaCambio(ConsultarTasaCambioRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarTasaCambio", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarTasaCambioResponse")]
        System.Threading.Tasks.Task<ConsultarTasaCambioResponse> ConsultarTasaCambioAsync(ConsultarTasaCambioRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarOficialNombre no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarOficialNombre", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarOficialNombreResponse")]
        ConsultarOficialNombreResponse ConsultarOficialNombre(ConsultarOficialNombreRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarOficialNombre", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarOficialNombreResponse")]
        System.Threading.Tasks.Task<ConsultarOficialNombreResponse> ConsultarOficialNombreAsync(ConsultarOficialNombreRequest req);
        
        // CODEGEN: Se está generando un contrato de mensaje, ya que la operación ConsultarFechaProcesoCobis no es RPC ni tiene un cuerpo encapsulado.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarFechaProcesoCobis", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarFechaProcesoCobisResponse")]
        ConsultarFechaProcesoCobisResponse ConsultarFechaProcesoCobis(ConsultarFechaProcesoCobisRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaGeneral/ConsultarFechaProcesoCobis", ReplyAction="http://tempuri.org/IConsultaGeneral/ConsultarFechaProcesoCobisResponse")]
        System.Threading.Tasks.Task<ConsultarFechaProcesoCobisResponse> ConsultarFechaProcesoCobisAsync(ConsultarFechaProcesoCobisRequest req);
    }
}
