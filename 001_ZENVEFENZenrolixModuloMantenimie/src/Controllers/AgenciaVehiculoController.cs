/*
 * Renders the AgenciaVehiculo and MarcaVehiculo views after InitControllers loads the task values
 * and the encrypted query string into ViewBag.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class AgenciaVehiculoController : BaseController
    {
        public ActionResult AgenciaVehiculo()
        {
            InitControllers();
            return View();
        }

        public ActionResult MarcaVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
