/*
 * Extends Cotizacion with a list of JsonRubro groups and a nullable IdCarroceriaVehiculo; each
 * JsonRubro pairs IdTipoRubroSeguro and IdRubroSeguro with a description and a list of RubroSeguro
 * entries.
 */
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonCotizacionRequest : ZENVEFEN.Zenrolix.PrendarioModel.Prendario.Cotizacion
	{
		public List<JsonRubro> Rubros { get; set; }
		public int? IdCarroceriaVehiculo { get; set; }
	}

	public class JsonRubro
	{
		public int IdTipoRubroSeguro { get; set; }

		public int IdRubroSeguro { get; set; }

		public string Descripcion { get; set; }

		public List<RubroSeguro> RubroSeguro { get; set; }
	}
}
