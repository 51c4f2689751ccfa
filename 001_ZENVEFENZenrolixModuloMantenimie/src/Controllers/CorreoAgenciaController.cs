/*
 * Renders the CorreoAgencia view after the InitControllers setup inherited from BaseController
 * runs.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CorreoAgenciaController : BaseController
    {
        public ActionResult CorreoAgencia()
        {
            InitControllers();
            return View();
        }
    }
}
