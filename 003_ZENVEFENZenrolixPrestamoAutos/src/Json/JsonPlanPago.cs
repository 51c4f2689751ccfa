/*
 * Reuses WCFPrendarioSeguros.PlanPago unchanged and adds no members of its own.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Json
{
  public  class JsonPlanPago: WCFPrendarioSeguros.PlanPago
  {
  }
}
