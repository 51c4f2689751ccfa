/*
 * JsonBusqueda adds to JsonResponseBase a list of search rows. Each row holds quotation and
 * request ids, applicant, identification, vehicle, a nullable vehicle value and the quotation
 * date.
 */
using System.Collections.Generic;

using System;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  	public  class JsonBusqueda:JsonResponseBase
    {
        public List<JsonBusquedaSolicitud> Cotizaciones { get; set; }
    }

  	public  class JsonBusquedaSolicitud
    {
        public int IdCotizacion { get; set; }

        public int IdSolicitud { get; set; }

        public string Solicitante { get; set; }

        public string Identificacion { get; set; }

        public string Vehiculo { get; set; }

        public decimal? ValorAutomovil { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime FechaCotizacion { get; set; }
    }
}
