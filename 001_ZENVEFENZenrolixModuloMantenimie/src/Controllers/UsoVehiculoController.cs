/*
 * Renders the UsoVehiculo view after the InitControllers setup inherited from BaseController runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class UsoVehiculoController
        : BaseController
    {
        public ActionResult UsoVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
