/*
 * Renders the TipoVehiculo view once InitControllers from BaseController has run, passing no
 * model.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class TipoVehiculoController
        : BaseController
    {
        public ActionResult TipoVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
