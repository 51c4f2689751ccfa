/*
 * Adds url and path strings to the fields inherited from JsonResponseBase.
 */
using System.Web;


namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonDocumentoResponse : JsonResponseBase
    {

        public string url { get; set; }
        public string path { get; set; }


    };
}
