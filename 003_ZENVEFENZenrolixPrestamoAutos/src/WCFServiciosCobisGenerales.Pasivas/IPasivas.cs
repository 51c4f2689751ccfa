namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosCobisGenerales.Pasivas {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFServiciosCobisGenerales.Pasivas.IPasivas")]
    public interface IPasivas {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasivas/CrearCuenta", ReplyAction="http://tempuri.org/IPasivas/CrearCuentaResponse")]
        CrearCuentaResponse CrearCuenta(CrearCuentaRequest req);
    }
}
