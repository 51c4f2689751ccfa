/*
 * Index action for Mantenimiento: calls InitControllers, then returns the default view without a
 * model.
 */
using System;
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class MantenimientoController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();
            return View();
        }
    }
}
