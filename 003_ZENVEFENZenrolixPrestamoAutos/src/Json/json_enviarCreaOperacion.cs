/*
 * Extends JsonEnviarCotizacion with DocumentoPrenda, an email request holding a quotation id, two
 * list-choice flags and an input email list.
 */
using System.Collections.Generic;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonEnviarCreaOperacion : JsonEnviarCotizacion
	{
		public JsonEnviarEmailRequest DocumentoPrenda { get; set; }
	}

	public class JsonEnviarEmailRequest
	{
		public int IdCotizacion { get; set; }
		public bool IsEmailInputList { get; set; }
		public bool IsEmailAgenciaList { get; set; }
		/// <summary>
		/// No constructor creates this list, so it stays null until assigned.
		/// </summary>
		public List<string> EmailsInputList { get; set; }
	}
}
