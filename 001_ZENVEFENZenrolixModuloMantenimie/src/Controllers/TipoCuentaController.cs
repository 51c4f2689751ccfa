/*
 * TipoCuenta action: calls InitControllers from BaseController and returns the matching view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class TipoCuentaController : BaseController
    {
        public ActionResult TipoCuenta()
        {
            InitControllers();
            return View();
        }
    }
}
