namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFPrendarioSeguros.ICalculosSegurosCotizacion")]
    public interface ICalculosSegurosCotizacion {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalculosSegurosCotizacion/CalcularTablaCotizacion", ReplyAction="http://tempuri.org/ICalculosSegurosCotizacion/CalcularTablaCotizacionResponse")]
        TablaCotizacionResponse CalcularTablaCotizacion(TablaCotizacionRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalculosSegurosCotizacion/ObtenerGastosAdministrativosResponse", ReplyAction="http://tempuri.org/ICalculosSegurosCotizacion/ObtenerGastosAdministrativosResponseResponse")]
        GastosAdministrativosResponse ObtenerGastosAdministrativosResponse(CotizadorVehiculoRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroAuto", ReplyAction="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroAutoResponse")]
        SegurosAutoResponse CalcularSeguroAuto(SeguroAutoRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroVida", ReplyAction="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroVidaResponse")]
        SegurosVidaResponse CalcularSeguroVida(SeguroVidaRequest req);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroDesempleo", ReplyAction="http://tempuri.org/ICalculosSegurosCotizacion/CalcularSeguroDesempleoResponse")]
        SegurosDesempleoResponse CalcularSeguroDesempleo(SeguroDesempleoRequest req);
    }
}
