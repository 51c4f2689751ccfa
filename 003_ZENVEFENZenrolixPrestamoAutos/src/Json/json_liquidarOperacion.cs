/*
 * Defines a liquidation request naming the request id, process and user, and its response with a
 * code, a description and an alert list.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonLiquidarOperacionRequest
	{
		public int IdSolicitud { get; set; }
		public string ProcessName { get; set; }
		public string UserId { get; set; }

	}

	public class JsonLiquidarOperacionResponse
	{
		public JsonLiquidarOperacionResponse()
		{
			// Created empty so alerts can be appended without a null check.
			Alertas = new List<string>();
		}

		public string CodigoRespuesta { get; set; }

		public string DescripcionRespuesta { get; set; }

		public List<string> Alertas { get; set; }
	}
}
