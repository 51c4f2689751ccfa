/*
 * Describes the result of creating an operation: a response code and text, alert messages, the
 * operation number, and nullable summary dates, counts and disbursement amount.
 */
using System;
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonCrearOperacionResponse
	{
		public JsonCrearOperacionResponse()
		{
			// Starting with an empty list lets callers append alerts without a null check.
			Alertas = new List<string>();
		}

		public string CodigoRespuesta { get; set; }
		public string DescripcionRespuesta { get; set; }
		public List<string> Alertas { get; set; }
		public string NoOperacion { get; set; }
		//Estos datos para el resumen de la solicitante
		public DateTime? FechaRevisionTasa { get; set; }
		public DateTime? FechaInicioPrestamo { get; set; }
		public DateTime? FechaFinPrestamo { get; set; }
		public DateTime? FechaPrimerPagoCapital { get; set; }
		public DateTime? FechaPrimerPagoInteres { get; set; }
		public int? NumCuotas { get; set; }
		public int? PlazoEnDias { get; set; }
		public int? NumeroOperacionesVigentes { get; set; }
		public decimal? MontoDesembolso { get; set; }
	}
}
