/*
 * Data contracts for the general query service. The file holds three request and response pairs:
 * exchange rate, officers by branch and name, and process date. Each request carries a Proceso
 * value plus UserName and Password. Each response extends BaseResponse, so errCode and errMessage
 * come with every result. DataContractSerializer matches XML elements by the contract Name and
 * Namespace strings, so those must stay as the service declares them. The members set no Order, so
 * they are written alphabetically, with the BaseResponse members ahead of the derived ones.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisConsultaGeneral {
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="EnumeradorProcesoUltimus", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public enum EnumeradorProcesoUltimus : int {
        
        /// <summary>
        /// PrestamoPrendario is the only member, so a request whose Proceso was never set still
        /// sends PrestamoPrendario (0). Any other integer cast to this type has no member and
        /// throws when the message is serialized.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PrestamoPrendario = 0,
    }
    
    /// <summary>
    /// errCode "00" is success and "99" a technical error; errMessage carries the text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarTasaCambioRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarTasaCambioRequest {
        
        /// <summary>
        /// Proceso is a value type and EmitDefaultValue is left at true, so it is always written,
        /// even when left at its default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        /// <summary>
        /// The credentials travel in each request body rather than in the binding, so every call
        /// must set UserName and Password again on its own request object.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password { get; set; }
    }
    
    /// <summary>
    /// Rates are text that decimal.Parse reads.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarTasaCambioResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarTasaCambioResponse : BaseResponse {
        
        /// <summary>
        /// Both rates are strings, so the contract checks no format. A null or non-numeric value
        /// only fails later, when the caller parses it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoCambioCompra { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoCambioVenta { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarOficialNombreRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarOficialNombreRequest {
        
        /// <summary>
        /// CoSucursal and NombreOficial are sent exactly as given, null included. The contract sets
        /// no length or pattern on either filter.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CoSucursal { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NombreOficial { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password { get; set; }
    }
    
    /// <summary>
    /// resultado is an XML document (//Resultado/Oficiales).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarOficialNombreResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarOficialNombreResponse : BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarFechaProcesoCobisRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarFechaProcesoCobisRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarFechaProcesoCobisResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisConsultaGeneral.Entidades")]
    public class ConsultarFechaProcesoCobisResponse : BaseResponse {
        
        /// <summary>
        /// FechaProceso stays a string, so its format is whatever the service sends and the caller
        /// must parse it. When the element is absent it deserializes as null, as resultado does.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FechaProceso { get; set; }
    }
}
