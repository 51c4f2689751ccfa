/*
 * Shapes the quotation result: a payment plan, two insurance lists, two lists of ResumenCotizacion
 * rows, amounts, exchange rate, required income in dollars and colones, two period labels and the
 * conditions text.
 */
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;
using ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public  class ResumenCotizacion
	{
		// Periodo que se esta cotizando
	    public int? Periodo { get; set; }
        public int? Anno { get; set; }
		/// <summary>
		/// The quota amounts are nullable doubles while TasaInteres is a nullable decimal, so
		/// arithmetic mixing them needs an explicit conversion.
		/// </summary>
		public double? CuotaSinSeguro { get; set; }
		public double? CuotaSeguroVehiculo { get; set; }
		public double? CuotaFinal { get; set; }
        public decimal? TasaInteres {get;set;}
	}
    
	public class JsonCotizacionResponse:JsonResponseBase
	{
        public ICollection<JsonPlanPago> planPago { get; set; }
        public List<SegurosCotizacion> Seguros { get; set; }
		public List<SegurosCotizacion> SegurosEnCotizacion { get; set; }
		public List<ResumenCotizacion> DesgloseCuota { get; set; }
		public List<ResumenCotizacion> DesgloseTabla { get; set; }
		public double? MontoCredito { get; set; }
        public double? MontoComision { get; set; }
		public double? MontoDesembolso { get; set; }
        public double? TipoCambio { get; set; } 
		public double? IngresogReqDol { get; set; } // Dolar
        public double? IngresogReqCol { get; set; } // Colones
		/// <summary>
		/// MontoTraspaso and MontoConstitucionPrenda are not nullable, so they read 0 when unset,
		/// unlike the nullable amounts above.
		/// </summary>
		public double MontoTraspaso { get; set; }
		public double MontoConstitucionPrenda { get; set; }
		public string EtiquetaPrimerPeriodo { get; set; }
		public string EtiquetaSegundoPeriodo { get; set; }
		public string EnunciadoCondiciones { get; set; }
	}
}
