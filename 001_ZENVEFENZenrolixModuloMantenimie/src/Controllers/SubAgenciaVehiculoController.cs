/*
 * Renders the SubAgenciaVehiculo view after the InitControllers setup inherited from
 * BaseController runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class SubAgenciaVehiculoController : BaseController
    {
        public ActionResult SubAgenciaVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
