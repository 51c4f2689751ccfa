/*
 * Moneda action: runs InitControllers from BaseController and returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class MonedaController
        : BaseController
    {
        public ActionResult Moneda()
        {
            InitControllers();
            return View();
        }
    }
}
