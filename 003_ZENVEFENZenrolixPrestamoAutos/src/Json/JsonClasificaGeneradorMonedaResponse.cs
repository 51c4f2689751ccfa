/*
 * Carries CategoriaGenerador as a string plus metadata inherited from BaseJsonMetadata.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public class JsonClasificaGeneradorMonedaResponse : BaseJsonMetadata
  {
    public string CategoriaGenerador { get; set; }
   }
}
