/*
 * Serves the AnnoVehiculo page through a single GET action that runs the setup inherited from
 * BaseController and then renders a view.
 */
using NLog;
using System.Web;
using System.Web.Mvc;
using ZENVEFEN.Zenrolix.ModuloMantenimiento;
using System.Security.Principal;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Controllers
{
    public class AnnoVehiculoController : BaseController
    {
        /// <summary>
        /// GET: AnnoVehiculo
        /// </summary>
        /// <returns>AnnoVehiculo</returns>        
        public ActionResult AnnoVehiculo()
        {
            InitControllers();
            // With no view name passed, MVC looks the view up by action and controller name, here
            // AnnoVehiculo/AnnoVehiculo, and renders it without a model.
            return View();
        }
    }
}
