/*
 * FormaPago action: calls InitControllers from BaseController, then returns its default view.
 */
using System.Web.Mvc;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class FormaPagoController : BaseController
    {
        public ActionResult FormaPago()
        {
            InitControllers();
            return View();
        }
    }
}
