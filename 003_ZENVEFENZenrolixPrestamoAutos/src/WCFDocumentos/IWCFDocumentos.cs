namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="WCFDocumentos", ConfigurationName="WCFDocumentos.IWCFDocumentos")]
    public interface IWCFDocumentos {
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumentoObj", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoObjResponse")]
        ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion GenerarDocumentoObj(ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.Parametros inObj);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumentoObj", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoObjResponse")]
        System.Threading.Tasks.Task<ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion> GenerarDocumentoObjAsync(ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.Parametros inObj);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumentoXml", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoXmlResponse")]
        ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion GenerarDocumentoXml(string strXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumentoXml", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoXmlResponse")]
        System.Threading.Tasks.Task<ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion> GenerarDocumentoXmlAsync(string strXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumento", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoResponse")]
        ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion GenerarDocumento(ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.Entrada obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GenerarDocumento", ReplyAction="WCFDocumentos/IWCFDocumentos/GenerarDocumentoResponse")]
        System.Threading.Tasks.Task<ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.ResultadoGeneracion> GenerarDocumentoAsync(ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos.Entrada obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GetBookmarks", ReplyAction="WCFDocumentos/IWCFDocumentos/GetBookmarksResponse")]
        string GetBookmarks(string DirPlantilla);
        
        [System.ServiceModel.OperationContractAttribute(Action="WCFDocumentos/IWCFDocumentos/GetBookmarks", ReplyAction="WCFDocumentos/IWCFDocumentos/GetBookmarksResponse")]
        System.Threading.Tasks.Task<string> GetBookmarksAsync(string DirPlantilla);
    }
}
