/*
 * Adds a single risk-category string to the shared base metadata properties.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
    public class JsonCategoriaRiesgo : BaseJsonMetadata
    {
        public string CategoriaRiesgo { get; set; }
    }
}
