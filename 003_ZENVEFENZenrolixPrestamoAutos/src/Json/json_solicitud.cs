/*
 * JsonSolicitud extends JsonResponseBase to bundle a Solicitud with its quotation data,
 * applicants, decision history, executive and insurance list. JsonConexion returns the user's
 * RolUsuario. JsonSolicitante stands alone as a lighter applicant row with client id, name,
 * identification, type and a main-applicant flag.
 */
using System.Collections.Generic;
using ZENVEFEN.Zenrolix.PrendarioModel.Prendario;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonSolicitud : JsonResponseBase
	{
		public Solicitud Solicitud { get; set; }
		public List<JsonDatosCotizacion> DatosCotizacion { get; set; }
		public List<Solicitante> Solicitante { get; set; }
		public HistorialDecision HistorialDecision { get; set; }
		public EjecutivoCotizacion EjecutivoCotizacion { get; set; }
		public List<SegurosCotizacion> SegurosCotizacion { get; set; }
	}

	public class JsonConexion : JsonResponseBase
	{
		public RolUsuario RolUsuario { get; set; }
	}

	public class JsonSolicitante
	{
		public int idCliente { get; set; }
		public string nombreCliente { get; set; }
		public string identificacionCliente { get; set; }
		public string tipoSolicitante { get; set; }
        public bool solicitantePrincipal { get; set; }
	}
}
