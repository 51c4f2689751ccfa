/*
 * Reports the outcome of saving a participant as a response code, a description and the integer
 * client id.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
	public class JsonGuardarParticipanteResponse
	{
		public string CodigoRespuesta { get; set; }
		public string DescripcionRespuesta { get; set; }
		public int IdCliente { get; set; }
	}
}
