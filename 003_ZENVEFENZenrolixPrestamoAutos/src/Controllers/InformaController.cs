/*
 * Two actions, Index and Devolucion, each call the inherited InitControllers and then return their
 * default view without a model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.PrestamoAutos.Controllers
{
    public class InformaController : BaseController
    {
        public ActionResult Index()
        {
            InitControllers();

            return View();
        }
        public ActionResult Devolucion()
        {
            InitControllers();

            return View();
        }
    }
}
