namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaCliente {
    
    /// <summary>
    /// errCode "00" is success and "99" a technical error; errMessage carries the text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaCliente.Entidades")]
    public class BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage { get; set; }
    }
    
    /// <summary>
    /// Proceso takes the WCFServiciosGenerales enumeration: the callers assign it from there
    /// (SolicitanteAPIController imports both namespaces), so this namespace declares none.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarSolicitanteRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaCliente.Entidades")]
    public class ConsultarSolicitanteRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Identificacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales.EnumeradorProcesoUltimus Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoIdentificacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password { get; set; }
    }
    
    /// <summary>
    /// resultado is an XML document (//Resultado/Detalle, ListaNegra, Error).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarSolicitanteResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaCliente.Entidades")]
    public class ConsultarSolicitanteResponse : BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
}
