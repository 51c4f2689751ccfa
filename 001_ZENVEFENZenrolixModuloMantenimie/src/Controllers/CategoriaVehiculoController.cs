/*
 * Renders the CategoriaVehiculo view once InitControllers from BaseController has run, passing no
 * model.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CategoriaVehiculoController : BaseController
    {
        public ActionResult CategoriaVehiculo()
        {
            InitControllers();
            return View();
        }
    }
}
