/*
 * Carries a decimal CuotaIngreso result plus metadata inherited from BaseJsonMetadata.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public class JsonCalculoCuotaIngresoResponse : BaseJsonMetadata
  {
    public decimal CuotaIngreso { get; set; }
   }
}
