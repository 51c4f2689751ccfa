/*
 * Renders the CondicionesFormalizacion view after InitControllers fills ViewBag with the task
 * values.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CondicionesFormalizacionController : BaseController
    {
        public ActionResult CondicionesFormalizacion()
        {
            InitControllers();
            return View();
        }
    }
}
