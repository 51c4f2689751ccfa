/*
 * Renders the TipoFuenteIngreso view after the InitControllers setup inherited from BaseController
 * runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class TipoFuenteIngresoController
        : BaseController
    {
        public ActionResult TipoFuenteIngreso()
        {
            InitControllers();
            return View();
        }
    }
}
