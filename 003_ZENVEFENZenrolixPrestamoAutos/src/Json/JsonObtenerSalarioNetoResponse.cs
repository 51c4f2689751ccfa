/*
 * Carries net salary in colones and in dollars, plus inherited metadata.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
   public class JsonObtenerSalarioNetoResponse : BaseJsonMetadata
  {
    public decimal SalarioNetoColones { get; set; }
    public decimal SalarioNetoDolares { get; set; }
   }
}
