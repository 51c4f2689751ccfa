/*
 * Holds the request and response contracts for the general-services client. Each operation pairs a
 * request class with a response that derives from this namespace's BaseResponse, so every reply
 * carries errCode and errMessage beside its own result. Most requests name their process through
 * EnumeradorProcesoUltimus. The same kind of figure changes type between contracts: incomes and
 * exchange rates are decimal in some requests, double in one and text in another, so callers
 * convert for each contract. The element names, casing included, and the namespaces are the wire
 * contract and must match the service's.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosGenerales {
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="EnumeradorProcesoUltimus", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public enum EnumeradorProcesoUltimus : int {
        
        /// <summary>
        /// With EnumMemberAttribute the value travels as its member name, not its number.
        /// PrestamoPrendario is the only member and is also 0, the default of any enum field, so a
        /// request whose process was never set still sends PrestamoPrendario. A cast from any other
        /// int throws when serialized, because no member is marked for it.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PrestamoPrendario = 0,
    }
    
    /// <summary>
    /// errCode "00" is success and "99" a technical error; errMessage carries the text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class BaseResponse {
        
        /// <summary>
        /// Shares the Name "BaseResponse" with the Pasivas contract, but the two use different
        /// namespaces, so they are distinct contracts and not interchangeable on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerDatosCICBDRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerDatosCICBDRequest {
        
        /// <summary>
        /// As an int, idcliente is never null: if it is left unset it goes out as 0. The
        /// all-lowercase name is the wire name, while EvaluarCICRequest spells the same field
        /// idCliente.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int idcliente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string identificacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string incidente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string opcion { get; set; }
        
        /// <summary>
        /// Lowercase proceso here and in EvaluarCICRequest, but Proceso in the other requests; each
        /// spelling is what the service expects.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string solicitud { get; set; }
    }
    
    /// <summary>
    /// resultado is an XML document (//Resultado/...).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerDatosCICBDResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerDatosCICBDResponse : BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerNumeroBoletaRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerNumeroBoletaRequest {
        
        /// <summary>
        /// Declared as Proceso, Usuario, NumObjeto, but with no Order set the serializer writes
        /// them in ordinal name order: NumObjeto, Proceso, Usuario.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Usuario { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumObjeto { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerNumeroBoletaResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerNumeroBoletaResponse : BaseResponse {
        
        /// <summary>
        /// An int that reads 0 when the element is absent, which cannot be told apart from a real
        /// zero except through errCode.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroBoleta { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerEstratoSocialRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerEstratoSocialRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        /// <summary>
        /// Rate and income totals are decimal in this request, which keeps exact decimal amounts.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TasaCambio { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalIngresoBrutoCol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalIngresoBrutoDol { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerEstratoSocialResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerEstratoSocialResponse : BaseResponse {
        
        /// <summary>
        /// The stratum comes back as text; nothing here limits its values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EstratoSocial { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerNivelCapacidadPagoDeudorRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerNivelCapacidadPagoDeudorRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        /// <summary>
        /// Here TasaCambio and both net incomes are double, while ObtenerEstratoSocialRequest uses
        /// decimal. Passing a decimal in needs an explicit cast, and that cast can lose digits.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double TasaCambio { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IdMoneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double IngresoNetoColones { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double IngresoNetoDolares { get; set; }
        
        /// <summary>
        /// Only PorcEndeudamiento stays decimal in this request, beside the double incomes.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PorcEndeudamiento { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerNivelCapacidadPagoDeudorResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerNivelCapacidadPagoDeudorResponse : BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NivelCapacidadPago { get; set; }
    }
    
    /// <summary>
    /// Amounts and rates travel as text here.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ClasificaGeneradorMonedaRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ClasificaGeneradorMonedaRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CuotaPrestamo { get; set; }
        
        /// <summary>
        /// IdCliente is text here, while ObtenerDatosCICBDRequest and EvaluarCICRequest send the
        /// client id as int.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdCliente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdSolicitud { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Moneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TotalIngresoNetoColones { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TotalIngresoNetoDolares { get; set; }
        
        /// <summary>
        /// Declared near the end, but written in ordinal order: CuotaPrestamo, IdCliente,
        /// IdSolicitud, Moneda, Proceso, TasaCambio, TotalIngresoNetoColones,
        /// TotalIngresoNetoDolares.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TasaCambio { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ClasificaGeneradorMonedaResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ClasificaGeneradorMonedaResponse : BaseResponse {
        
        /// <summary>
        /// The category is returned as plain text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CategoriaGenerador { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerSalarioNetoRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerSalarioNetoRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IdMoneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus Proceso { get; set; }
        
        /// <summary>
        /// Gross salary goes in both currencies as decimal, with the rate and IdMoneda beside them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SalarioBrutoCol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SalarioBrutoDol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TasaCambio { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerSalarioNetoResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerSalarioNetoResponse : BaseResponse {
        
        /// <summary>
        /// Being decimal, both amounts read 0 when the service omits them, which looks the same as
        /// a real zero amount.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SalarioNetoColones { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SalarioNetoDolares { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="EvaluarCICRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class EvaluarCICRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int idCliente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string identificacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string incidente { get; set; }
        
        /// <summary>
        /// juicios and malas_ref are strings, and the underscore in malas_ref is part of the wire
        /// name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string juicios { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string malas_ref { get; set; }
        
        /// <summary>
        /// modo is free text; no values are fixed on the client side.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string modo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradorProcesoUltimus proceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string solicitud { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="EvaluarCICResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class EvaluarCICResponse : BaseResponse {
        
        /// <summary>
        /// The evaluation result returns as a single string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultadoCIC { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerCategoriaRiesgoRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerCategoriaRiesgoRequest {
        
        /// <summary>
        /// This request and ObtenerInformacionClienteRequest are the only ones in this namespace
        /// without a process field. Here the three inputs all travel as text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Morosidad { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PagoHistorico { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CapacidadPago { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerCategoriaRiesgoResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerCategoriaRiesgoResponse : BaseResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerInformacionClienteRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerInformacionClienteRequest {
        
        /// <summary>
        /// Both the id number and the search type are strings, so any formatting in the id number
        /// goes through unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cedula { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoBusqueda { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ObtenerInformacionClienteResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ObtenerInformacionClienteResponse : BaseResponse {
        
        /// <summary>
        /// A reference type with no initializer: cliente is null when the reply omits it or sends
        /// it nil.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClienteCobis cliente { get; set; }
        
        /// <summary>
        /// Neither list is created here, and DataContractSerializer does not run constructors, so
        /// direcciones and telefonos stay null unless the reply carries them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Direccion> direcciones { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TelefonoCobis> telefonos { get; set; }
    }
    
    /// <summary>
    /// The client found by ObtenerInformacionCliente. Dates are text.
    /// Not named Cliente: that name is a PrendarioModel entity used beside this namespace.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ClienteCobis", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class ClienteCobis {
        
        /// <summary>
        /// The wire order is ordinal, not declared: Dependientes, EstadoCivil,
        /// FechaExpiracionCedula, FechaNacimiento, Genero, Identificacion, LugarNacimiento,
        /// Nacionalidad, PrimerApellido, PrimerNombre, SegundoApellido, SegundoNombre.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Identificacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimerNombre { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SegundoNombre { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimerApellido { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SegundoApellido { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LugarNacimiento { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FechaNacimiento { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FechaExpiracionCedula { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Genero { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nacionalidad { get; set; }
        
        /// <summary>
        /// Dependientes is a string, not a count, so it must be parsed before any use as a number.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Dependientes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EstadoCivil { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Direccion", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class Direccion {
        
        /// <summary>
        /// Lowercase member names are the wire names, written in the order canton, direccionSena,
        /// distrito, provincia.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string provincia { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string canton { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string distrito { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string direccionSena { get; set; }
    }
    
    /// <summary>
    /// tipo is "Celular" or "Residencial".
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="TelefonoCobis", Namespace="http://schemas.datacontract.org/2004/07/WCFServiciosGenerales.Entidades")]
    public class TelefonoCobis {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string tipo { get; set; }
        
        /// <summary>
        /// The number is kept as text, so any characters the service sends are kept as they are.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string numero { get; set; }
    }
}
