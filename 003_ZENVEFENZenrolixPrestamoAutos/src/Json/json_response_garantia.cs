/*
 * Defines models around a quotation. JsonDatosCotizacion extends Cotizacion with the request id,
 * process, display descriptions, insurance flags, risk category, branch, rate conditions, a
 * Garantia and a grace-period limit. JsonDefaultPolizasAdicionales returns default insurance flags
 * with their insurance list, and DetalleProgramaCrediticio wraps one program's conditions.
 */
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using System.Collections.Generic;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonDatosCotizacion:Cotizacion
	{
		public int IdSolicitud { get; set; }
		public string Process { get; set; }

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

		public bool SeguroAuto { get; set; }
		public bool SeguroVida { get; set; }
		public bool SeguroDesempleo { get; set; }

		public string CategoriaRiesgo { get; set; }

		public string ConclusionJustificacion { get; set; }

		public JsonDatosCotizacion()
		{
			// The three insurance flags start false until a caller sets them.
			SeguroAuto = false;
			SeguroVida = false;
			SeguroDesempleo = false;
		}

        public int? IdSucursal { get; set; }
        public string DescripcionSucursal { get; set; }

		/// <summary>
		/// CondicionesTasaCotizacionAdapted and Garantia are not initialized, so both are null
		/// until assigned.
		/// </summary>
		public List<JsonCondicionesTasaCotizacion> CondicionesTasaCotizacionAdapted { get; set; }
		public Garantia Garantia { get; set; }

        public int? MaximoPeriodoMesesGracia { get; set; }
	}

	public class JsonDefaultPolizasAdicionales : JsonResponseBase
	{
		public bool SeguroAuto { get; set; }
		public bool SeguroVida { get; set; }
		public bool SeguroDesempleo { get; set; }

		public List<SegurosCotizacion> SegurosCotizacion { get; set; }

		public JsonDefaultPolizasAdicionales()
		{
			SeguroAuto = false;
			SeguroVida = false;
			SeguroDesempleo = false;
			// Unlike JsonDatosCotizacion, this constructor also creates an empty SegurosCotizacion
			// list, so callers can add entries without a null check.
			SegurosCotizacion = new List<SegurosCotizacion>();
		}
	}

	/// <summary>
	/// Adds the same four members as JsonProgramaCrediticioCondicionesTasa, but extends
	/// CondicionesTasaCotizacion instead.
	/// </summary>
	public class JsonCondicionesTasaCotizacion : CondicionesTasaCotizacion
	{
		public string DescripcionTipoTasa { get; set; }

		public string DescripcionTipoTasaReferencia { get; set; }

		public string DescripcionPeriodoReajuste { get; set; }

		public decimal? TasaInteresFinal { get; set; }
	}

    public class DetalleProgramaCrediticio
    {
        public ProgramaCrediticioCondiciones ProgramaCrediticio { get; set; }
    }
}
