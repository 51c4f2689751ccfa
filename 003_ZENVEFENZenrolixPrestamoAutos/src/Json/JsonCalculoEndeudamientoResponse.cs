/*
 * Carries decimal Endeudamiento and CuotaIngreso results plus metadata inherited from
 * BaseJsonMetadata.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public class JsonCalculoEndeudamientoResponse : BaseJsonMetadata
  {
    public decimal Endeudamiento { get; set; }
    public decimal CuotaIngreso { get; set; }
   }
}
