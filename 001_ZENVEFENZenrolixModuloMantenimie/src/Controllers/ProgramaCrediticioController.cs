/*
 * Three actions each run InitControllers from BaseController and return the view named after the
 * action: ProgramaCrediticio, ProgramaCrediticioCondiciones and ProgramaCrediticioCondicionesTasa,
 * with no model passed.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class ProgramaCrediticioController : BaseController
    {
        public ActionResult ProgramaCrediticio()
        {
            InitControllers();
            return View();
        }

        public ActionResult ProgramaCrediticioCondiciones()
        {
            InitControllers();
            return View();
        }

        public ActionResult ProgramaCrediticioCondicionesTasa()
        {
            InitControllers();
            return View();
        }
    }
}
