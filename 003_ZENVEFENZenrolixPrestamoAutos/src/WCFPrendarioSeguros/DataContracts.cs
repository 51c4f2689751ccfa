/*
 * Data contracts for the pledge-loan quotation and insurance service. The file declares enums for
 * currency, vehicle type and calculation mode, and a payment-table request whose response lists
 * PlanPago periods. It also holds an administrative-fee request built around a nested fee table,
 * and auto, life and unemployment insurance requests with their responses. Each response repeats
 * error_code and error_message beside its amounts instead of inheriting a base type. All amounts,
 * rates and percentages are doubles, so cents are not kept exactly and rounding is left to the
 * reader of the values. Member names, including their mixed casing and in/out/IN/OUT prefixes, are
 * the wire element names and cannot be renamed without breaking deserialization.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros {
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Enumeradores.Moneda", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public enum EnumeradoresMoneda : int {
        
        /// <summary>
        /// DataContractSerializer writes an enum by its member name, not its number. Renaming
        /// COLONES or DOLARES therefore changes the wire text, while renumbering does not. An
        /// integer with no member, such as 2, throws when serialized.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLONES = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOLARES = 1,
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Enumeradores.TipoVehiculo", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public enum EnumeradoresTipoVehiculo : int {
        
        /// <summary>
        /// This type is separate from CotizadorVehiculoRequest.TipoVehiculo, though both have the
        /// same names and values. Moving a value between them needs a cast:
        /// (EnumeradoresTipoVehiculo)(int)CotizadorVehiculoRequest.TipoVehiculo.USADO gives USADO,
        /// because both use 1.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NUEVO = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USADO = 1,
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Enumeradores.ModoCalculo", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public enum EnumeradoresModoCalculo : int {
        
        /// <summary>
        /// Only SubRubroSeguroMAPFRE.inModoCalculo uses this type. Its default 0 is Monto, so a
        /// sub-line created without setting inModoCalculo is sent as Monto.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monto = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Porcentaje = 1,
    }
    
    /// <summary>
    /// Level-payment table: annual rate in percent (10 is 10 %), term in months, principal, first payment date,
    /// months of grace.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="TablaCotizacionRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class TablaCotizacionRequest {
        
        /// <summary>
        /// TasaInteres is a double, not a decimal, so a rate such as 9.75 may carry binary rounding
        /// before the service sees it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double TasaInteres { get; set; }
        
        /// <summary>
        /// PlazoMeses and PeriodoGracia are plain ints with no range check here. A zero term, a
        /// negative value or a grace period longer than the term reaches the service unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PlazoMeses { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoPrestamo { get; set; }
        
        /// <summary>
        /// This DateTime is non-nullable. If never assigned it holds DateTime.MinValue and is still
        /// sent, so callers must always set it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaPrimerPago { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PeriodoGracia { get; set; }
    }
    
    /// <summary>
    /// error_code "00" is success, "99" a failure.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="TablaCotizacionResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class TablaCotizacionResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_message { get; set; }
        
        /// <summary>
        /// After deserialization this list is null, not empty, when the response omits the element.
        /// Check error_code first and test the list for null before iterating.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PlanPago> plandePagos { get; set; }
    }
    
    /// <summary>
    /// One month of the payment plan. Json.JsonPlanPago derives from it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="PlanPago", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class PlanPago {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Periodo { get; set; }
        
        /// <summary>
        /// FechaPago is a full DateTime whose time part and Kind come from the service. Compare by
        /// its Date when matching a period to a calendar day.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FechaPago { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DiasMes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double SaldoInicial { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PorcentajeInteresMensual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double InteresMensual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Capital { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Mensualidad { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double SaldoFinal { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double InteresAcumulado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double InteresPagado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double SaldoPagado { get; set; }
    }
    
    /// <summary>
    /// Input of ObtenerGastosAdministrativosResponse: transfer and pledge-constitution fees of a used vehicle.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CotizadorVehiculoRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class CotizadorVehiculoRequest {
        
        /// <summary>
        /// Because the class is nested, its contract name is
        /// CotizadorVehiculoRequest.GastosAdministrativosRequest. If it is left null it is sent as
        /// nil, and none of the fee inputs reach the service.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GastosAdministrativosRequest gastosAdmRequest { get; set; }
        
        /// <summary>
        /// tipoCambio and valorVehiculo are unchecked doubles, so a zero or negative value is sent
        /// as is.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double tipoCambio { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double valorVehiculo { get; set; }
        
        /// <summary>
        /// These members use the nested Moneda and TipoVehiculo, not EnumeradoresMoneda and
        /// EnumeradoresTipoVehiculo. The two sets are separate contract types with their own wire
        /// names, so one cannot be assigned to the other without a cast.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Moneda moneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TipoVehiculo tipoVehiculo { get; set; }
        
        /// <summary>
        /// Stamp amounts, percents, and the (amount, percent) scales of the pledge and transfer fees.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Name="CotizadorVehiculoRequest.GastosAdministrativosRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
        public class GastosAdministrativosRequest {
            
            /// <summary>
            /// Every stamp amount and percent in this table is a double defaulting to 0. Each is
            /// always written, so a value left unset is sent as zero rather than omitted.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double montoTimbreArchivoNacional { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double montoTimbreColegioAbogados { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double montoTimbreCruzRoja { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double montoTimbreFiscal { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double montoTimbreParquesNacionales { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double porcentajeComision { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double porcentajeImpuestoTraspaso { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double porcentajeTimbreAgrario { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public double porcentajeTimbreRegNacional { get; set; }
            
            /// <summary>
            /// The scale is sent in the order the caller adds its steps; nothing here sorts the
            /// steps by key or rejects duplicate keys. A null list is sent as nil rather than as an
            /// empty scale.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Collections.Generic.List<KeyValuePairOfdoubledouble> porcentajesConstitucionPrenda { get; set; }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Collections.Generic.List<KeyValuePairOfdoubledouble> porcentajesTraspaso { get; set; }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataContractAttribute(Name="CotizadorVehiculoRequest.Moneda", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
        public enum Moneda : int {
            
            /// <summary>
            /// These members have the same names and numbers as EnumeradoresMoneda, so
            /// (Moneda)(int)EnumeradoresMoneda.DOLARES gives DOLARES. The serialized value is still
            /// read against this nested contract name.
            /// </summary>
            [System.Runtime.Serialization.EnumMemberAttribute()]
            COLONES = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DOLARES = 1,
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataContractAttribute(Name="CotizadorVehiculoRequest.TipoVehiculo", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
        public enum TipoVehiculo : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NUEVO = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            USADO = 1,
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="GastosAdministrativosResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class GastosAdministrativosResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_message { get; set; }
        
        /// <summary>
        /// Both amounts come back as 0 when the service leaves them out, so check error_code before
        /// treating 0 as a real fee.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoConstPrenda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoTraspaso { get; set; }
    }
    
    /// <summary>
    /// One (amount, percent) step of a fee scale.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyValuePairOfdoubledouble", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class KeyValuePairOfdoubledouble {
        
        /// <summary>
        /// The lower-case key and value match the wire element names. This is a plain contract
        /// class, not System.Collections.Generic.KeyValuePair, so its properties can be set after
        /// construction.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double key { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double value { get; set; }
    }
    
    /// <summary>
    /// The sub-lines of the insurer named by aseguradora are priced; the other list stays null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="SeguroAutoRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SeguroAutoRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresAseguradora aseguradora { get; set; }
        
        /// <summary>
        /// The INS and MAPFRE lists hold different types with different inputs, so a sub-line of
        /// one kind cannot be placed in the other list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SubRubroSeguroINS> INSubRubroSeguroINS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SubRubroSeguroMAPFRE> INSubRubroSeguroMAPFRE { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="SegurosAutoResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SegurosAutoResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_message { get; set; }
        
        /// <summary>
        /// MontoSeguroAuto is one double sent alongside the per-sub-line OUT lists. Those lists
        /// deserialize as null when absent, like every list in these contracts.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoSeguroAuto { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SubRubroSeguroINS> OUTSubRubroSeguroINS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<SubRubroSeguroMAPFRE> OUTSubRubroSeguroMAPFRE { get; set; }
    }
    
    /// <summary>
    /// Inputs of one INS auto sub-line; out* members are filled by the service.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="SubRubroSeguroINS", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SubRubroSeguroINS {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double tipoCambio { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double valorVehiculo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresMoneda moneda { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresTipoVehiculo tipoVehiculo { get; set; }
        
        /// <summary>
        /// esColaborador is a bool that defaults to false and is always sent, so leaving it unset
        /// is the same as sending false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool esColaborador { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double montoValorActual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeValorActual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeInteresCredito { get; set; }
        
        /// <summary>
        /// outPrimaTotalMensual is the only output on an INS sub-line. The object sent in
        /// INSubRubroSeguroINS is not updated in place; the filled values arrive on newly
        /// deserialized objects in OUTSubRubroSeguroINS.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outPrimaTotalMensual { get; set; }
    }
    
    /// <summary>
    /// Inputs (in*) of one MAPFRE auto sub-line; out* members are filled by the service.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="SubRubroSeguroMAPFRE", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SubRubroSeguroMAPFRE {
        
        /// <summary>
        /// inIdSubRubroSeguro is the only string member of this class. It is sent exactly as given,
        /// null included, with no format check.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string inIdSubRubroSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresModoCalculo inModoCalculo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inMontoValorActual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inPorcentajeDescuento { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inPorcentajeIVA { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inPorcentajeSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inPorcentajeValorActual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inPorcRecFraccionado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double inValorVehiculo { get; set; }
        
        /// <summary>
        /// Every double is written, so the out* members are also sent with the request, as 0 unless
        /// the caller set them. The values to read are those on the objects in
        /// OUTSubRubroSeguroMAPFRE.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outDescuentoAnual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outIVAAnual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outPrimaNetaAnual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outPrimaTotalAnual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outPrimaTotalMensual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double outRecargoPagoFraccionado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="SeguroVidaRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SeguroVidaRequest {
        
        /// <summary>
        /// porcentajeSeguro, porcentajeSeguro2, porcentajeSeguro3 and UG are separate doubles sent
        /// as given. Any of them left unset goes as 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresAseguradora aseguradora { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double montoCredito { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguro2 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguro3 { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double UG { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="SegurosVidaResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SegurosVidaResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_message { get; set; }
        
        /// <summary>
        /// MontoSeguroVida is a single double, and 0 may mean either a zero premium or an absent
        /// element, so read error_code first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoSeguroVida { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="SeguroDesempleoRequest", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SeguroDesempleoRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumeradoresAseguradora aseguradora { get; set; }
        
        /// <summary>
        /// montoSeguroVehiculo and montoSeguroVida are inputs here. They have the same double type
        /// as MontoSeguroAuto and MontoSeguroVida in the auto and life responses, so a caller can
        /// fill them from those results before this call.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double montoSeguroVehiculo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double montoSeguroVida { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double montoCuotaSinSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguroDesempleoA { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double porcentajeSeguroDesempleoB { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="SegurosDesempleoResponse", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public class SegurosDesempleoResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string error_message { get; set; }
        
        /// <summary>
        /// These response classes share no base type, so code that checks error_code and
        /// error_message has to handle each response type on its own.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MontoSeguroDesempleo { get; set; }
    }
}
