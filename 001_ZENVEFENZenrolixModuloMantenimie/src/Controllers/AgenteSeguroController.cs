/*
 * Renders the AgenteSeguro view after the shared InitControllers setup from BaseController runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class AgenteSeguroController : BaseController
    {
        public ActionResult AgenteSeguro()
        {
            InitControllers();
            return View();
        }
    }
}
