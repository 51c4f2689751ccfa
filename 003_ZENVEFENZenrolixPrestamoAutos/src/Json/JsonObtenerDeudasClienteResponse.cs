namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	/// <summary>
	/// Debt totals are kept per currency and combined; TotalDeudas mixes both, so it depends on the
	/// exchange rate used.
	/// </summary>
	public class JsonObtenerDeudasClienteResponse
	{
		public string CodigoRespuesta { get; set; }
		public string DescripcionRespuesta { get; set; }
		public int IdCliente { get; set; }

        //Este parametro es para saber si es el checkbox de la vista fue seleccionado
        public int IdSolicitud { get; set; }

		public double TotalDeudasColones { get; set; }
		public double TotalDeudasDolares { get; set; }
		public double TotalDeudas { get; set; }

		/// <summary>
		/// The CIC debt list is passed along as raw XML text.
		/// </summary>
		public string DeudasRefinanciarXmlCIC { get; set; }
		public string FechaActualizacionCIC { get; set; }
		public string ResultadoEvaluacionCIC { get; set; }
	}
}
