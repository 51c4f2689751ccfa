/*
 * Campanna action: runs InitControllers from BaseController, then returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class CampannaController : BaseController
    {
        public ActionResult Campanna()
        {
            InitControllers();
            return View();
        }
    }
}
