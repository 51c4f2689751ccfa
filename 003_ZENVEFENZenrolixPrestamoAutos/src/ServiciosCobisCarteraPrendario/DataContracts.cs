/*
 * Declares the data contracts that CarteraPrendarioClient sends and receives. Each one is matched
 * to the service by the Name and Namespace in its DataContract attribute and by its property
 * names. Each request with members carries Proceso, Solicitud, strXML and Usuario as strings;
 * ActualizarOperacionCompletaRequest adds the int EstadoEtapa, both Generar requests add
 * NumOperacion, and RegistrarSeguroRequest adds TipoSeguro. Each response with members derives
 * from BaseResponse, so a reply holds errCode and errMessage followed by its own resultado string.
 * The empty classes serialize as bare elements, and renaming any class or property changes the
 * wire name the service expects.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.ServiciosCobisCarteraPrendario {
    
    /// <summary>
    /// errCode "00" is success and "99" a technical error; errMessage carries the text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class BaseResponse {
        
        /// <summary>
        /// IsRequired is not set, so a reply that lacks this element still deserializes and leaves
        /// errCode null; check for null before comparing it with a code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode { get; set; }
        
        /// <summary>
        /// DataContractSerializer writes base-class members first and then each class's members
        /// alphabetically, so a derived reply reads errCode, errMessage, then resultado.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage { get; set; }
    }
    
    /// <summary>
    /// Proceso is the process name as text; strXML the filled request template.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ActualizarOperacionCompletaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ActualizarOperacionCompletaRequest {
        
        /// <summary>
        /// The only int member in these contracts: it cannot be null, and a message without it
        /// deserializes to 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EstadoEtapa { get; set; }
        
        /// <summary>
        /// EmitDefaultValue is left at true, so an unset string is still written as a nil element
        /// rather than left out of the message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        /// <summary>
        /// Travels as text, so any leading zeros or formatting the caller puts in it reach the
        /// service unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        /// <summary>
        /// As a string member, the template's markup is escaped as character data; the service gets
        /// one text value, not nested elements, and must parse it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        /// <summary>
        /// No length or format rule is set here; any string, empty included, is sent as is.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <summary>
    /// resultado is an XML document.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ActualizarOperacionCompletaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ActualizarOperacionCompletaResponse : BaseResponse {
        
        /// <summary>
        /// Arrives as one string after the base-class status fields, so the caller parses the XML
        /// separately from reading errCode.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerarLiquidacionCompletaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class GenerarLiquidacionCompletaRequest {
        
        /// <summary>
        /// NumOperacion appears only here and in GenerarOperacionCompletaRequest; it is a string,
        /// so the number goes out in the format the caller supplies.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumOperacion { get; set; }
        
        /// <summary>
        /// Same five members as GenerarOperacionCompletaRequest; only the DataContract Name tells
        /// the two requests apart on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        /// <summary>
        /// The filled template travels as escaped text here too, so this call also gets one string
        /// value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerarLiquidacionCompletaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class GenerarLiquidacionCompletaResponse : BaseResponse {
        
        /// <summary>
        /// Same shape as every other response with members: status fields from BaseResponse, then
        /// this XML string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerarOperacionCompletaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class GenerarOperacionCompletaRequest {
        
        /// <summary>
        /// An unset value goes out as a nil element; the contract itself does not reject it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumOperacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        /// <summary>
        /// Same escaped-text rule as the other strXML members: the markup is character data in the
        /// message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerarOperacionCompletaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class GenerarOperacionCompletaResponse : BaseResponse {
        
        /// <summary>
        /// The contract does not tie resultado to a successful code, so read errCode before parsing
        /// this string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarCodeudorRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarCodeudorRequest {
        
        /// <summary>
        /// This request has just the four shared strings, with no operation number or stage state.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        /// <summary>
        /// Holds this call's filled template as one escaped string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarCodeudorResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarCodeudorResponse : BaseResponse {
        
        /// <summary>
        /// Deserialized through BaseResponse as well, so errCode and errMessage are present on this
        /// reply type too.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarSeguroRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarSeguroRequest {
        
        /// <summary>
        /// RegistrarSeguroRequest is the only request that carries TipoSeguro besides the four
        /// shared strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
        
        /// <summary>
        /// Declared last in the class, but DataContractSerializer orders members alphabetically, so
        /// TipoSeguro is written ahead of Usuario.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoSeguro { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarSeguroResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarSeguroResponse : BaseResponse {
        
        /// <summary>
        /// Carries this call's result as XML text after the base status fields.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarTasaEscalonadaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarTasaEscalonadaRequest {
        
        /// <summary>
        /// Same four members as RegistrarCodeudorRequest and AnularOperacionesRequest; only the
        /// contract Name and the operation differ.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        /// <summary>
        /// Escaped text like every strXML member, so the service parses it itself.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarTasaEscalonadaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarTasaEscalonadaResponse : BaseResponse {
        
        /// <summary>
        /// Since IsRequired is not set, a reply without resultado deserializes with it null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="AnularOperacionesRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class AnularOperacionesRequest {
        
        /// <summary>
        /// Same members as RegistrarCodeudorRequest and RegistrarTasaEscalonadaRequest, so these
        /// messages are told apart only by contract Name and operation.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Solicitud { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strXML { get; set; }
        
        /// <summary>
        /// As with every Usuario member, any string is accepted here, empty included.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="AnularOperacionesResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class AnularOperacionesResponse : BaseResponse {
        
        /// <summary>
        /// Follows the shared reply shape: errCode, errMessage, then this XML string; the empty
        /// contracts below do not derive from BaseResponse and carry no status.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarOperacionUltimusRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ConsultarOperacionUltimusRequest {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarOperacionUltimusResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ConsultarOperacionUltimusResponse {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CrearGarantiaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class CrearGarantiaRequest {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CrearGarantiaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class CrearGarantiaResponse {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivarGarantiaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ActivarGarantiaRequest {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivarGarantiaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ActivarGarantiaResponse {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarDataFaseIIRegistradaRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ConsultarDataFaseIIRegistradaRequest {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ConsultarDataFaseIIRegistradaResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class ConsultarDataFaseIIRegistradaResponse {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarBeneficiarioRequest", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarBeneficiarioRequest {
    }
    
    /// <summary>
    /// Operation not called by this application: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrarBeneficiarioResponse", Namespace="http://schemas.datacontract.org/2004/07/ServiciosCobisCarteraPrendario.Entidades")]
    public class RegistrarBeneficiarioResponse {
    }
}
