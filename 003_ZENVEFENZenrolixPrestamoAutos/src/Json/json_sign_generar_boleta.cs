/*
 * Pairs a slip request holding a user id and client name with a response that adds two slip URLs
 * and their numbers to the shared response base.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonGenerarBoletaRequest
    {
        public string UserId { get; set; }
        public string ClientName { get; set; }
    }

    public class JsonGenerarBoletaResponse : JsonResponseBase
    {
        public string UrlBoletaOperacionesDesembolso { get; set; }
        public string UrlBoletaSeguros { get; set; }
        public int NumeroBoletaOperacionesDesembolso { get; set; }
        public int NumeroBoletaSeguros { get; set; }
    }
}
