/*
 * Excepciones action: runs InitControllers from BaseController and returns the matching view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class ExcepcionesController : BaseController
    {
        public ActionResult Excepciones()
        {
            InitControllers();
            return View();
        }
    }
}
