/*
 * Sucursal action: runs InitControllers from BaseController, then returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class SucursalController : BaseController
    {
        public ActionResult Sucursal()
        {
            InitControllers();
            return View();
        }

    }
}
