/*
 * Serves the Index and Decision actions; each calls the inherited InitControllers first, then
 * returns the view named after the action.
 */
using System;
using System.Web;
using System.Web.Mvc;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    public class AprobacionController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();
            return View();
        }

        public ActionResult Decision()
        {
            InitControllers();
            return View();
        }

    }
}
