/*
 * Renders the CarroceriaVehiculo view after the InitControllers setup inherited from
 * BaseController runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CarroceriaVehiculoController : BaseController
    {
        public ActionResult CarroceriaVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
