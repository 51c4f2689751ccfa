/*
 * JsonEnviarCotizacion carries user, task, process, step and incident identifiers, a decision id,
 * nullable IdMotivo and IdSolicitud, and the quotation id. It is the base of JsonEnviarLiquidacion
 * and JsonEnviarCreaOperacion, so fields added here reach both. JsonConsultarTipoCambio returns
 * sale and purchase exchange rates with a response code.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonEnviarCotizacion
	{
		public string UserId { get; set; }
		public string TaskId { get; set; }
		public string Process{ get; set; }
		public string Step { get; set; }
		public int Incident { get; set; }
		public string IdDecision { get; set; }
		public int? IdMotivo { get; set; }
		public int? IdSolicitud { get; set; }
		public int IdCotizacion { get; set; }
	}

	public class JsonConsultarTipoCambio
	{
		public string CodigoRespuesta { get; set; }		
		public string DescripcionRespuesta { get; set; }
		public string Usuario { get; set; }
		public string Proceso { get; set; }
		public decimal TipoCambioVenta { get; set; }
		public decimal TipoCambioCompra { get; set; }
	}
}
