/*
 * Motivo action: runs InitControllers from BaseController, then returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class MotivoController
        : BaseController
    {
        public ActionResult Motivo()
        {
            InitControllers();
            return View();
        }
    }
}
