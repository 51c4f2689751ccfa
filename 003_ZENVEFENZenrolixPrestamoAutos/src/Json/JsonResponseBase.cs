/*
 * Serves as the shared base for responses. It carries a code, a description, quotation, request
 * and incident ids that read 0 when unset, and an alert list the constructor starts empty.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonResponseBase
	{
		public JsonResponseBase()
		{
			Alertas = new List<string>();
		}

		public string CodigoRespuesta { get; set; }

		public string DescripcionRespuesta { get; set; }

		public int IdCotizacion { get; set; }

		public int IdSolicitud { get; set; }

		public int Incidente { get; set; }

		public List<string> Alertas { get; set; }
	}
}
