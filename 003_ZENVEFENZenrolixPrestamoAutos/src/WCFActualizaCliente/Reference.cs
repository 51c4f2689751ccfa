namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/ZENVEFEN.Zenrolix.WCFServiciosCobisGeneral" +
        "es.Entidades")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.ActualizaDatosMISResponse))]
    public class BaseResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errMessageField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode {
            get {
                return this.errCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.errCodeField, value) != true)) {
                    this.errCodeField = value;
                    this.RaisePropertyChanged("errCode");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage {
            get {
                return this.errMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.errMessageField, value) != true)) {
                    this.errMessageField = value;
                    this.RaisePropertyChanged("errMessage");
                }
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActualizaDatosMISResponse", Namespace="http://schemas.datacontract.org/2004/07/ZENVEFEN.Zenrolix.WCFServiciosCobisGeneral" +
        "es.Entidades")]
    public class ActualizaDatosMISResponse : ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.BaseResponse {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string resultadoField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado {
            get {
                return this.resultadoField;
            }
            set {
                if ((object.ReferenceEquals(this.resultadoField, value) != true)) {
                    this.resultadoField = value;
                    this.RaisePropertyChanged("resultado");
                }
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ActualizaClienteClient : System.ServiceModel.ClientBase<ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.IActualizaCliente>, ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.IActualizaCliente {
        
        /// <remarks/>
        public ActualizaClienteClient() {
        }
        
        /// <remarks/>
        public ActualizaClienteClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ActualizaClienteClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ActualizaClienteClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ActualizaClienteClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.ActualizaDatosMISResponse ActualizarDatosMIS(string strUsername, string strPassword, string strXML) {
            return base.Channel.ActualizarDatosMIS(strUsername, strPassword, strXML);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ZENVEFEN.Zenrolix.PrestamoAutos.WCFActualizaCliente.ActualizaDatosMISResponse> ActualizarDatosMISAsync(string strUsername, string strPassword, string strXML) {
            return base.Channel.ActualizarDatosMISAsync(strUsername, strPassword, strXML);
        }
    }
}
