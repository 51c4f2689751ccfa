/*
 * Collects containers for creating and updating a credit operation and its account.
 * JsonCrearOperacion and JsonCrearCuenta carry the base metadata; the separate request classes
 * pass only the request number, process name and user id. The update response returns the
 * operation number with optional dates, counts and amount, and other small types hold a process
 * date, account entries and identification fields.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    /// <summary>
    /// Wraps a full request model together with descriptive texts, a program list, one
    /// decision-history entry, a credit line and an operation type.
    /// </summary>
    public class JsonCrearOperacion : BaseJsonMetadata
    {
        public ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Solicitud Solicitud { get; set; }

        public string DescripcionTipoCuenta { get; set; }
        public string DescripcionTipoEnvioCuenta { get; set; }
        public string DescripcionFormaPago { get; set; }
        /// <summary>
        /// The property shares its type's name; no constructor creates the list, so it is null
        /// until assigned.
        /// </summary>
        public List<JsonProgramaCrediticio> JsonProgramaCrediticio { get; set; }
        public ZENVEFEN.Zenrolix.PrendarioModel.Prendario.HistorialDecision HistorialDecision { get; set; }

        public string LineaCredito { get; set; }
        public string TipoOperacion { get; set; }
    }

    public class JsonFechaProcesoCobis : JsonResponseBase
    {
        public string FechaProceso { get; set; }
    }

    public class JsonCuentas
    {
        public string Codigo { get; set; }
        public string Cuenta { get; set; }
        public string Moneda { get; set; }
    }

    public class JsonIdentificacion
    {
        public string co_tipo_id { get; set; }
        public string co_tipo_persona { get; set; }
        public string de_cedula { get; set; }
        public string de_pasaporte { get; set; }
        public string cedula_sugef { get; set; }
    }

    public class JsonCrearCuenta : BaseJsonMetadata
    {
        public int IdSolicitud { get; set; }
        public string envioEstadoCuenta { get; set; }
        public string usuario { get; set; }
        public string proceso { get; set; }
        public string tipoCuenta { get; set; }
        public string noOperacion { get; set; }
    }

    public class JsonActualizarOperacionRequest
    {
        public int IdSolicitud { get; set; }
        public int TaskStatus { get; set; }
        public string ProcessName { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>
    /// Declares no base class, unlike most responses here, so it carries its own response code and
    /// description.
    /// </summary>
    public class JsonActualizarOperacionResponse
    {
        public string CodigoRespuesta { get; set; }
        public string DescripcionRespuesta { get; set; }

        public string NoOperacion { get; set; }
        /// <summary>
        /// Every date, count and the amount are nullable, so a response carrying only a code and
        /// description leaves them null.
        /// </summary>
        public System.DateTime? FechaRevisionTasa { get; set; }
        public System.DateTime? FechaInicioPrestamo { get; set; }
        public System.DateTime? FechaFinPrestamo { get; set; }
        public System.DateTime? FechaRegeneracion { get; set; }
        public System.DateTime? FechaPrimerPagoCapital { get; set; }
        public System.DateTime? FechaPrimerPagoInteres { get; set; }
        public int? NumCuotas { get; set; }
        public int? PlazoEnDias { get; set; }
        public int? NumeroOperacionesVigentes { get; set; }
        public decimal? MontoDesembolso { get; set; }
    }

    /// <summary>
    /// Both dates are optional, and the operation number is a string, the same type as NoOperacion
    /// in the update response.
    /// </summary>
    public class JsonRegistrarTasaEscalonadaRequest
    {
        public int IdSolicitud { get; set; }
        public string ProcessName { get; set; }
        public string UserId { get; set; }
        public string NoOperacion { get; set; }
        public System.DateTime? FechaPrimerPago { get; set; }
        public System.DateTime? FechaInicioPrestamo { get; set; }
    }

    public class JsonCrearOperacionRequest
    {
        public int IdSolicitud { get; set; }
        public string ProcessName { get; set; }
        public string UserId { get; set; }
    }
}
