/*
 * Carries NivelCapacidadPago as a string plus metadata inherited from BaseJsonMetadata.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public class JsonCalculoNivelCapacidadPagoResponse : BaseJsonMetadata
  {
    public string NivelCapacidadPago { get; set; }
   }
}
