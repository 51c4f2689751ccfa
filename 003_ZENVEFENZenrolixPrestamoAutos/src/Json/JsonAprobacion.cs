/*
 * Extends the quotation model so one object carries a whole approval view: descriptive texts,
 * three insurance flags, risk-assessment identifiers, debt and income ratios, and nested lists of
 * income, employment, rate, stability, sensitivity and quote-summary entries. No constructor runs,
 * so every list, collection and nested object stays null until a caller assigns it, and the three
 * decimal figures start at zero.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonAprobacion : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Cotizacion
    {
        public int IdSolicitud { get; set; }
        public string DescripcionProgramaCrediticio { get; set; }
        public string DescripcionCampanna { get; set; }
        public string DescripcionMoneda { get; set; }        
        public string DescripcionTipoVehiculo { get; set; }
        public string DescripcionAnnoVehiculo { get; set; }
        public string DescripcionAgenciaVehiculo { get; set; }
        public string DescripcionSubAgenciaVehiculo { get; set; }
        public string DescripcionMarcaVehiculo { get; set; }
        public string DescripcionEstiloVehiculo { get; set; }
        public string DescripcionTipoFuenteIngreso { get; set; }
        public string DescripcionUsoVehiculo { get; set; }
        public string DescripcionTipoIdentificacion { get; set; }
        public string EnunciadoCondiciones { get; set; }        
        public  bool SeguroAuto { get; set; }
        public bool SeguroVida { get; set; }
        public bool SeguroDesempleo { get; set; }

        public string IdCategoriaRiesgo { get; set; }
        public string IdMorosidad { get; set; }
        public string IdComportamientoPagoHistorico { get; set; }
        public string IdCapacidadPago { get; set; }
        public string GeneradorMonedaExtranjera { get; set; }
        public string ConclusionJustificacion { get; set; }
        /// <summary>
        /// Response code and description are declared here directly because this class derives from
        /// the quotation model rather than from BaseJsonMetadata.
        /// </summary>
        public string CodigoRespuesta { get; set; }
        public string DescripcionRespuesta { get; set; }
        public decimal Endeudamiento { get; set; }
        public decimal CuotaIngreso { get; set; }
        public decimal AcumuladoConBanco { get; set; }
        /// <summary>
        /// Its entries are JsonInformacionIngresosCliente, whose combined income total is nonzero
        /// only after TasaTipoCambioDolar is set above zero on each entry.
        /// </summary>
        public List<JsonInformacionIngresosCliente> InformacionIngresosCliente { get; set; }
        public List<JsonInformacionLaboralCliente> InformacionLaboralClient { get; set; }
        public List<JsonCondicionesTasaCotizacion> CondicionesTasaCotizacionAdapted { get; set; }
        /// <summary>
        /// Typed as ICollection rather than List, so any collection can be assigned, but callers
        /// cannot index into it without converting.
        /// </summary>
        public ICollection<JsonAnalisisEstabilidad> AnalisisEstabilidad { get; set; }
        public List<JsonSensibilizacionSolicitud> SensibilizacionSolicitud { get; set; }
        public ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Garantia Garantia { get; set; }
        public ZENVEFEN.Zenrolix.PrendarioModel.Prendario.DatosAprobacion DatosAprobacion { get; set; }
        public List<ResumenCotizacion> ResumenCotizacion { get; set; }
    }
}
