namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WCFDocumentosClient : System.ServiceModel.ClientBase<IWCFDocumentos>, IWCFDocumentos {
        
        /// <remarks/>
        public WCFDocumentosClient() {
        }
        
        /// <remarks/>
        public WCFDocumentosClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public WCFDocumentosClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WCFDocumentosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WCFDocumentosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    /// <remarks/>
    public ResultadoGeneracion GenerarDocumentoObj(Parametros inObj) {
            return base.Channel.GenerarDocumentoObj(inObj);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResultadoGeneracion> GenerarDocumentoObjAsync(Parametros inObj) {
            return base.Channel.GenerarDocumentoObjAsync(inObj);
        }

        /// <remarks/>
        public ResultadoGeneracion GenerarDocumentoXml(string strXml) {
            return base.Channel.GenerarDocumentoXml(strXml);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResultadoGeneracion> GenerarDocumentoXmlAsync(string strXml) {
            return base.Channel.GenerarDocumentoXmlAsync(strXml);
        }

        /// <remarks/>
        public ResultadoGeneracion GenerarDocumento(Entrada obj) {
            return base.Channel.GenerarDocumento(obj);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResultadoGeneracion> GenerarDocumentoAsync(Entrada obj) {
            return base.Channel.GenerarDocumentoAsync(obj);
        }

        /// <remarks/>
        public string GetBookmarks(string DirPlantilla) {
            return base.Channel.GetBookmarks(DirPlantilla);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> GetBookmarksAsync(string DirPlantilla) {
            return base.Channel.GetBookmarksAsync(DirPlantilla);
        }
    }
}
