namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFActualizaCliente.IActualizaCliente")]
    public interface IActualizaCliente {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActualizaCliente/ActualizarDatosMIS", ReplyAction="http://tempuri.org/IActualizaCliente/ActualizarDatosMISResponse")]
        ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.ActualizaDatosMISResponse ActualizarDatosMIS(string strUsername, string strPassword, string strXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActualizaCliente/ActualizarDatosMIS", ReplyAction="http://tempuri.org/IActualizaCliente/ActualizarDatosMISResponse")]
        System.Threading.Tasks.Task<ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.ActualizaDatosMISResponse> ActualizarDatosMISAsync(string strUsername, string strPassword, string strXML);
    }
}
