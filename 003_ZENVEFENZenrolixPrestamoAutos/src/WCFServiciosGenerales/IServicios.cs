namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFServiciosGenerales.IServicios")]
    public interface IServicios {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerDatosCICBD", ReplyAction="http://tempuri.org/IServicios/ObtenerDatosCICBDResponse")]
        ObtenerDatosCICBDResponse ObtenerDatosCICBD(ObtenerDatosCICBDRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerNumeroBoleta", ReplyAction="http://tempuri.org/IServicios/ObtenerNumeroBoletaResponse")]
        ObtenerNumeroBoletaResponse ObtenerNumeroBoleta(ObtenerNumeroBoletaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerEstratoSocial", ReplyAction="http://tempuri.org/IServicios/ObtenerEstratoSocialResponse")]
        ObtenerEstratoSocialResponse ObtenerEstratoSocial(ObtenerEstratoSocialRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerNivelCapacidadPagoDeudor", ReplyAction="http://tempuri.org/IServicios/ObtenerNivelCapacidadPagoDeudorResponse")]
        ObtenerNivelCapacidadPagoDeudorResponse ObtenerNivelCapacidadPagoDeudor(ObtenerNivelCapacidadPagoDeudorRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ClasificaGeneradorMoneda", ReplyAction="http://tempuri.org/IServicios/ClasificaGeneradorMonedaResponse")]
        ClasificaGeneradorMonedaResponse ClasificaGeneradorMoneda(ClasificaGeneradorMonedaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerSalarioNeto", ReplyAction="http://tempuri.org/IServicios/ObtenerSalarioNetoResponse")]
        ObtenerSalarioNetoResponse ObtenerSalarioNeto(ObtenerSalarioNetoRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/EvaluarCIC", ReplyAction="http://tempuri.org/IServicios/EvaluarCICResponse")]
        EvaluarCICResponse EvaluarCIC(EvaluarCICRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerCategoriaRiesgo", ReplyAction="http://tempuri.org/IServicios/ObtenerCategoriaRiesgoResponse")]
        ObtenerCategoriaRiesgoResponse ObtenerCategoriaRiesgo(ObtenerCategoriaRiesgoRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ObtenerInformacionCliente", ReplyAction="http://tempuri.org/IServicios/ObtenerInformacionClienteResponse")]
        ObtenerInformacionClienteResponse ObtenerInformacionCliente(ObtenerInformacionClienteRequest req);
    }
}
