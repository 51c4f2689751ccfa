/*
 * Defines the shared base of plain settable properties that many request and response classes here
 * inherit: request, client and incident numbers, task, process and user fields, and a response
 * code and description.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class BaseJsonMetadata
    {
        public int NoSolicitud { get; set; }
        public int CoCliente { get; set; }
        public int Incident { get; set; }
        public string TaskID { get; set; }
        public string Process { get; set; }
        public string UserID { get; set; }
        public int TipoCambio { get; set; }
        public int TipoCliente { get; set; }
        
        public string CodigoRespuesta { get; set; }
        public string DescripcionRespuesta { get; set; }
    }
    
}
