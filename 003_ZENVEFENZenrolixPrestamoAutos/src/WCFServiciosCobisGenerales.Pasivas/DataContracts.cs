/*
 * Defines the messages for the account-creation operation: a CrearCuentaRequest goes out and a
 * CrearCuentaResponse comes back, which inherits errCode and errMessage from BaseResponse beside
 * its own resultado. The Name and Namespace in each DataContractAttribute must match what the
 * service uses, because DataContractSerializer matches elements by those names and not by the C#
 * type names.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFServiciosCobisGenerales.Pasivas {
    
    /// <summary>
    /// errCode "00" is success; errMessage carries the text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/ZENVEFEN.Zenrolix.WCFServiciosCobisGenerales.Entidades")]
    public class BaseResponse {
        
        /// <summary>
        /// Both status fields are strings, so callers compare text; with no Order set, the
        /// serializer writes errCode before errMessage by ordinal name order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errCode { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errMessage { get; set; }
    }
    
    /// <summary>
    /// All values travel as text, amounts included.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CrearCuentaRequest", Namespace="http://schemas.datacontract.org/2004/07/ZENVEFEN.Zenrolix.WCFServiciosCobisGenerales.Entidades")]
    public class CrearCuentaRequest {
        
        /// <summary>
        /// No member sets Order, so DataContractSerializer writes these in ordinal name order. That
        /// puts CoEnvioEstadoCuenta ('E') ahead of CodigoOficial ('d') and the lowercase
        /// str-prefixed members last. The declaration order already follows this, and reordering
        /// the declarations would not change the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CoEnvioEstadoCuenta { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoOficial { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoOficina { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Incidente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IngresoBrutoCol { get; set; }
        
        /// <summary>
        /// Incomes go in both colones and dollars as separate strings; nothing here converts one
        /// into the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IngresoBrutoDol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IngresoNetoCol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IngresoNetoDol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Moneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MontoApertura { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumeroOperacion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecEnvioEstadoCuenta { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoCuentaNueva { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoProducto { get; set; }
        
        /// <summary>
        /// strPassword, strProceso and strUsername serialize after every capitalised member,
        /// because lowercase letters sort after uppercase in ordinal order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strPassword { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strProceso { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strUsername { get; set; }
    }
    
    /// <summary>
    /// resultado is an XML document (//Resultado/CuentaAhorros/CUENTA with NUMCTA and MONEDACTA).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CrearCuentaResponse", Namespace="http://schemas.datacontract.org/2004/07/ZENVEFEN.Zenrolix.WCFServiciosCobisGenerales.Entidades")]
    public class CrearCuentaResponse : BaseResponse {
        
        /// <summary>
        /// Base-class members serialize first, so errCode and errMessage precede resultado on the
        /// wire. Being a string, resultado stays null when the service sends it nil or omits it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string resultado { get; set; }
    }
}
