/*
 * Profesion action: calls InitControllers from BaseController and returns the matching view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class ProfesionController : BaseController
    {
        public ActionResult Profesion()
        {
            InitControllers();
            return View();
        }
    }
}
