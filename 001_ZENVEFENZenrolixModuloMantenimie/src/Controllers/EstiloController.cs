/*
 * Estilo action: calls InitControllers from BaseController, then returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class EstiloController
        : BaseController
    {
        public ActionResult Estilo()
        {
            InitControllers();
            return View();
        }
    }
}
