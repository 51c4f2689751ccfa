/*
 * Extends the quote-sending request with the request number, a seller-notification flag, a decimal
 * exchange rate, the client type and an insurer id.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonEnviarInforma : JsonEnviarCotizacion
    {
        public  int IdSolicitud { get; set; }
        public  bool EnviarNotificacionAprobacionVendedor { get; set; }

        public decimal TipoCambio { get; set; }
        public int TipoCliente { get; set; }

        public int IdAseguradora { get; set; }
    }
}
